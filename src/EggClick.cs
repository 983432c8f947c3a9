using UnityEngine;
using gnet;

/// <summary>
/// A capsule draw button. setPrice gives it the real price; a click hands that price to the shop's
/// niudanpanelInit, which charges it when the result arrives, and requests the draw of egg_type.
/// </summary>
public class EggClick : MonoBehaviour {
	public eggPrice ep;
	public int egg_type;

	void OnClick () {
		NGUITools.FindInParents<niudanpanelInit>(transform).ep = ep;
		RequestAccEgg req = new RequestAccEgg();
		req.egg_type = egg_type;
		MainStart.manager.SendProtocol(req);
	}
}

/// <summary>The normal and advanced all-egg draws.</summary>
public class dijiniudanclick : EggClick {
}

public class tenfoldeggclick : EggClick {
}

/// <summary>The part draws.</summary>
public class PartEggClick : EggClick {
}

/// <summary>The car draws.</summary>
public class EggCar : EggClick {
}
