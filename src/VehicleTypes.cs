/// <summary>A pending change to a car: op 1 installs Acc m_aid, -1 uninstalls it; any other code
/// deletes the Acc.</summary>
public class Operation {
	public int m_aid;
	public int m_op;

	public Operation (int aid, int op) {
		m_aid = aid;
		m_op = op;
	}
}

public delegate void LoadDelegate (CarPart part);
