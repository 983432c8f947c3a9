using System.Collections.Generic;

/// <summary>Notice flags by notice id, e.g. 5004: a lap finished at top speed.</summary>
public static class cmd {
	public static Dictionary<int, int> notify = new Dictionary<int, int>();
}
