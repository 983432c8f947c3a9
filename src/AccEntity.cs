using System.Collections.Generic;
using gnet;

/// <summary>Display form of a part's properties.</summary>
public static class AccEntity {
	/// <summary>
	/// Fills dict with each property's name and value; the level (property 100) gives rankTag, the
	/// sprite of its rank, instead.
	/// </summary>
	public static void RetriveProperty (Acc acc, out string rankTag, Dictionary<string, float> dict) {
		rankTag = string.Empty;
		foreach (KeyValuePair<int, float> p in acc.property) {
			if (p.Key == 100) {
				RandPrefix prefix = RandPrefixDB.GetLevel((int)p.Value);
				rankTag = prefix == null ? string.Empty : ChipDB.GetSpriteName(prefix.lv);
			} else {
				dict[((AccEnum)p.Key).ToString()] = p.Value;
			}
		}
	}
}
