/// <summary>Server and client messages by code; codes 0 and 1 name the money and gem sprites.</summary>
public static class ServerCodeDB {
	public static string GetCodeInfo (int code) {
		ServerCode row = JsonDB.Find<ServerCode>("ServerCode", r => r.code == code);
		return row == null ? string.Empty : row.text;
	}
}

public class ServerCode {
	public int code;
	public string text;
}

/// <summary>System properties (switches, numbers and URLs) by id.</summary>
public static class SystemPropertyDB {
	public static string getValue (int id) {
		SystemProperty row = JsonDB.Find<SystemProperty>("SystemProperty", r => r.id == id);
		return row == null ? string.Empty : row.value;
	}
}

public class SystemProperty {
	public int id;
	public string value;
}

public static class NoteDB {
	public static Note GetNote (int id) {
		return JsonDB.Find<Note>("Note", r => r.id == id);
	}
}

public class Note {
	public int id;
	public string text;
}

/// <summary>The announcement text (the last row is the current announcement).</summary>
public static class GonggaoDB {
	public static string GetGonggaoneirong () {
		System.Collections.Generic.List<Note> rows = JsonDB.Rows<Note>("Gonggao");
		return rows[rows.Count - 1].text;
	}
}
