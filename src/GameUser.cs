using System.Collections.Generic;
using gnet;

/// <summary>The player's data: money, gems, parts, cars, designs, chips and quests.</summary>
public class GameUser : Singleton<GameUser> {
	public int money;
	public int gem;
	public int upCp;
	public int lastUpExp;
	public BaseRole m_br = new BaseRole();
	public Vehicles m_vehicles = new Vehicles();
	/// <summary>Blueprint pieces held, by pieces id.</summary>
	public Dictionary<int, int> m_designs = new Dictionary<int, int>();
	/// <summary>Chips held, by chip id.</summary>
	public Dictionary<int, int> m_chips = new Dictionary<int, int>();
	public QuestsBean m_quest = new QuestsBean();

	public Vehicles GetVehicles {
		get { return m_vehicles; }
	}

	public void FlushMoney (int delta) {
		money += delta;
	}

	public void FlushGem (int delta) {
		gem += delta;
	}

	public void FlushUpCp (int cp) {
		upCp += cp;
	}

	public void FlushDesigns (int piecesId, int num) {
		Add(m_designs, piecesId, num);
	}

	public void FlushChip (int chipId, int num) {
		Add(m_chips, chipId, num);
	}

	static void Add (Dictionary<int, int> counts, int id, int num) {
		int n;
		counts.TryGetValue(id, out n);
		counts[id] = n + num;
	}

	/// <summary>A new accessory id: one above every id in the spare pool and on the cars.</summary>
	public int MaxAid () {
		int max = 0;
		foreach (int aid in m_vehicles.accs.Keys) {
			if (aid > max) max = aid;
		}
		foreach (Vehicle v in m_vehicles.cars.Values) {
			foreach (int aid in v.accs.Keys) {
				if (aid > max) max = aid;
			}
		}
		return max + 1;
	}

	/// <summary>Puts a part the player won into the spare pool under a new id.</summary>
	public void InstallPart (Acc acc) {
		m_vehicles.accs.Add(MaxAid(), acc);
	}
}

/// <summary>The player's role; its id marks items in PlayerPrefs.</summary>
public class BaseRole {
	public int id;
}
