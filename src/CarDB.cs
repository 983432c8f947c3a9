using UnityEngine;

public static class CarDB {
	public static Car GetCar (int id) {
		return JsonDB.Find<Car>("Car", r => r.id == id);
	}
}

public class Car {
	public int id;
	public string name;
}

/// <summary>Part definitions, their model prefabs and their type names.</summary>
public static class CarPartDB {
	public static CarPart GetPart (int id) {
		return JsonDB.Find<CarPart>("CarPart", r => r.id == id);
	}

	public static CarPart GetModelAssetInfo (int id) {
		return GetPart(id);
	}

	/// <summary>A copy of the model prefab "CarPart/&lt;asset id&gt;" of the part for that company.</summary>
	public static GameObject InstantiatePart (int partId, int company) {
		CarPart part = GetPart(partId);
		VehicleModel owner = new VehicleModel();
		owner.m_company = company;
		GameObject prefab = part == null ? null : Resources.Load<GameObject>("CarPart/" + owner.GetPartAssetId(part.partAsset));
		return prefab == null ? null : Object.Instantiate(prefab);
	}

	public static string GetPartType (int partType) {
		Note row = JsonDB.Find<Note>("PartType", r => r.id == partType);
		return row == null ? string.Empty : row.text;
	}
}

public class CarPart {
	public int id;
	public int partType;
	public string name;
	public string imgAsset;
	public uint assetType;
	/// <summary>Model asset id, or "company:id|company:id" per car maker.</summary>
	public string partAsset;
	public int company;
	public float maxPower;
	public float maxEndure;
	public float acceleration;
	public float topSpeed;
	public float curveStability;
	public float linearStability;
	public float slopeStability;
	public float mass;
	public float spendPower;
	public float hardWearing;
	public float maxCP;
	public float spendCP;
}

/// <summary>Names of the mount points of each part type, as '|'-separated name fragments.</summary>
public static class CarPointDB {
	public static string GetPointName (int partType) {
		Note row = JsonDB.Find<Note>("CarPoint", r => r.id == partType);
		return row == null ? string.Empty : row.text;
	}
}

/// <summary>Experience needed per car level; 0 marks the top level.</summary>
public static class CarLevelExpDB {
	public static CarLevelExp GetCarLevelExp (int level) {
		return JsonDB.Find<CarLevelExp>("CarLevelExp", r => r.level == level);
	}

	public static int GetExp (int level) {
		CarLevelExp row = GetCarLevelExp(level);
		return row == null ? 0 : row.exp;
	}
}

public class CarLevelExp {
	public int level;
	public int exp;
	public int upCp;
}

/// <summary>Sprite names of part pictures by image asset and asset type.</summary>
public static class AssetDB {
	public static string GetCarpartUrl (string imgAsset, uint assetType) {
		Asset row = JsonDB.Find<Asset>("Asset", r => r.name == imgAsset && r.assetType == assetType);
		return row == null ? string.Empty : row.sprite;
	}
}

public class Asset {
	public string name;
	public uint assetType;
	public string sprite;
}

public static class RandPrefixDB {
	public static RandPrefix GetLevel (int id) {
		return JsonDB.Find<RandPrefix>("RandPrefix", r => r.id == id);
	}
}

public class RandPrefix {
	public int id;
	public int lv;
}
