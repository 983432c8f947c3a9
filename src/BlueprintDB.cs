using System.Collections.Generic;

public static class PiecesDB {
	public static Pieces GetPieces (int id) {
		return JsonDB.Find<Pieces>("Pieces", r => r.id == id);
	}
}

public class Pieces {
	public int id;
	public string name;
	public int level;
}

/// <summary>Which blueprint each piece belongs to.</summary>
public static class BlueprintPiecesDB {
	public static BlueprintPieces getBPByPiecesId (int piecesId) {
		return JsonDB.Find<BlueprintPieces>("BlueprintPieces", r => r.piecesId == piecesId);
	}
}

public class BlueprintPieces {
	public int piecesId;
	public int BlueprintId;
}

public static class BlueprintDB {
	/// <summary>Pieces ids of each blueprint, read from BlueprintPiecesDB.</summary>
	private static Dictionary<int, List<int>> pieces = new Dictionary<int, List<int>>();

	public static Blueprint GetBlueprint (int id) {
		return JsonDB.Find<Blueprint>("Blueprint", r => r.id == id);
	}

	/// <summary>
	/// True when GameUser holds every piece of blueprint id. With refresh (or on first use) the
	/// pieces of each blueprint are read again from BlueprintPiecesDB; the player's pieces are always
	/// read as they are now.
	/// </summary>
	public static bool HaveAllPieces (int id, bool refresh) {
		if (refresh || pieces.Count == 0) {
			pieces.Clear();
			foreach (BlueprintPieces bp in JsonDB.Rows<BlueprintPieces>("BlueprintPieces")) {
				if (!pieces.ContainsKey(bp.BlueprintId)) {
					pieces[bp.BlueprintId] = new List<int>();
				}
				pieces[bp.BlueprintId].Add(bp.piecesId);
			}
		}
		List<int> ids;
		if (!pieces.TryGetValue(id, out ids)) {
			return false;
		}
		foreach (int piecesId in ids) {
			int n;
			if (!GameUser.Instance.m_designs.TryGetValue(piecesId, out n) || n <= 0) {
				return false;
			}
		}
		return true;
	}
}

[System.Serializable]
public class Blueprint {
	public int id;
	public string name;
	public int level;
	/// <summary>4 = vehicle, 2 = part.</summary>
	public int bpType;
	public int itemId;
}

public static class StoreVehicleDB {
	public static StoreVehicle GetVehicle (int id) {
		return JsonDB.Find<StoreVehicle>("StoreVehicle", r => r.id == id);
	}
}

public class StoreVehicle {
	public int id;
	public string imgasset;
}

public static class ChipDB {
	/// <summary>Frame sprite of each level, 1 to 4.</summary>
	private static readonly string[] frames = { "lv da", "lan da", "zi da", "huangtiao" };

	public static string GetSpriteName (int level) {
		return level >= 1 && level <= frames.Length ? frames[level - 1] : string.Empty;
	}

	public static Chip GetChip (int id) {
		return JsonDB.Find<Chip>("Chip", r => r.id == id);
	}
}

public class Chip {
	public int id;
	public string name;
	public string image;
	public int guowan;
	public int jiasu;
	public int jisu;
	public int papo;
	public int zhixian;
	public int zhongliang;
	public int dianliang;
	public int naijiu;
	public int cp;
}

/// <summary>League tiers 1 to 8.</summary>
public static class RankPhaseDB {
	public static RankPhase GetRank (int rank) {
		return JsonDB.Find<RankPhase>("RankPhase", r => r.rank == rank);
	}
}

public class RankPhase {
	public int rank;
	public string name;
	public string start;
	public string end;
	/// <summary>Awards per place, '|'-separated.</summary>
	public string ap;
	public string coin;
	public string gem;
}
