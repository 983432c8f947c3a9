/*
 * Server reply holding ten EggsInfos offers followed by three int odds. The constructor creates
 * every offer object so that unmarshal can fill each one in place. Process then stores all
 * thirteen fields in the static eggsInfo and asks the niudanpanelInit component to recompute its
 * prices. The static constructor registers a prototype under PROTOCOL_TYPE when the class is first
 * used.
 */
namespace gnet
{
	/// <summary>
	/// Reply to RequestEggsInfos: the ten capsule-machine offers and the three draw odds, which
	/// Process stores in eggsInfo for the shop to price its draws.
	/// </summary>
	public class ReturnEggsInfos : GNET.IO.Protocol
	{
		public static readonly int PROTOCOL_TYPE = 262204;

		public static readonly int PROTOCOL_SIZE = 65535;

		public static readonly int PROTOCOL_PRIO = 1;
		static ReturnEggsInfos()
		{
			ReturnEggsInfos _Q_ = new ReturnEggsInfos();
			GNET.IO.Protocol.Register(PROTOCOL_TYPE, _Q_);
		}

		public EggsInfos eggAllNor; 
		public EggsInfos eggAllAdv; 
		public EggsInfos eggTen; 
		public EggsInfos eggAccPower; 
		public EggsInfos eggAccWheel; 
		public EggsInfos eggAccBalance; 
		public EggsInfos eggVehBurst; 
		public EggsInfos eggVehGhost; 
		public EggsInfos eggVehBlade; 
		public EggsInfos eggVehFlame; 
		public int nor_prob; 
		public int adv_prob; 
		public int veh_prob; 

		public ReturnEggsInfos()
			: base(PROTOCOL_TYPE, PROTOCOL_SIZE, PROTOCOL_PRIO)
		{
			// Every offer must exist before unmarshal runs, because unmarshal calls into these
			// objects rather than creating new ones; a null here would throw
			// NullReferenceException on receipt.
			eggAllNor = new EggsInfos();
			eggAllAdv = new EggsInfos();
			eggTen = new EggsInfos();
			eggAccPower = new EggsInfos();
			eggAccWheel = new EggsInfos();
			eggAccBalance = new EggsInfos();
			eggVehBurst = new EggsInfos();
			eggVehGhost = new EggsInfos();
			eggVehBlade = new EggsInfos();
			eggVehFlame = new EggsInfos();
			nor_prob = 0;
			adv_prob = 0;
			veh_prob = 0;
		}

		public override void Process(GNET.IO.Manager manager, GNET.IO.Session session)
		{
			// The offers are stored before setPrice runs, as it reads them from eggsInfo.
			eggsInfo.eggAllNor = eggAllNor;
			eggsInfo.eggAllAdv = eggAllAdv;
			eggsInfo.eggTen = eggTen;
			eggsInfo.eggAccPower = eggAccPower;
			eggsInfo.eggAccWheel = eggAccWheel;
			eggsInfo.eggAccBalance = eggAccBalance;
			eggsInfo.eggVehBurst = eggVehBurst;
			eggsInfo.eggVehGhost = eggVehGhost;
			eggsInfo.eggVehBlade = eggVehBlade;
			eggsInfo.eggVehFlame = eggVehFlame;
			eggsInfo.nor_prob = nor_prob;
			eggsInfo.adv_prob = adv_prob;
			eggsInfo.veh_prob = veh_prob;
			// Transform.Find returns null when shangchengPanel has no direct child named
			// niudanpanel, and GetComponent would then throw, so the shop panel must keep that
			// child.
			GameStart.shangchengPanel.transform.Find("niudanpanel").GetComponent<niudanpanelInit>().setPrice();
		}

		public override int getType()
		{
			return PROTOCOL_TYPE;
		}

		public override object Clone()
		{
			ReturnEggsInfos _o_ = new ReturnEggsInfos();
			// Each offer goes through EggsInfos.Clone rather than plain assignment, while the
			// three odds are ints copied by value.
			_o_.eggAllNor = (EggsInfos)eggAllNor.Clone();
			_o_.eggAllAdv = (EggsInfos)eggAllAdv.Clone();
			_o_.eggTen = (EggsInfos)eggTen.Clone();
			_o_.eggAccPower = (EggsInfos)eggAccPower.Clone();
			_o_.eggAccWheel = (EggsInfos)eggAccWheel.Clone();
			_o_.eggAccBalance = (EggsInfos)eggAccBalance.Clone();
			_o_.eggVehBurst = (EggsInfos)eggVehBurst.Clone();
			_o_.eggVehGhost = (EggsInfos)eggVehGhost.Clone();
			_o_.eggVehBlade = (EggsInfos)eggVehBlade.Clone();
			_o_.eggVehFlame = (EggsInfos)eggVehFlame.Clone();
			_o_.nor_prob = nor_prob;
			_o_.adv_prob = adv_prob;
			_o_.veh_prob = veh_prob;
			return _o_;
		}

		public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream _os_)
		{
			// The ten offers come first, in field-list order, followed by nor_prob, adv_prob and
			// veh_prob. Unmarshal reads exactly this sequence, so the two lists must change
			// together.
			_os_.marshal(eggAllNor);
			_os_.marshal(eggAllAdv);
			_os_.marshal(eggTen);
			_os_.marshal(eggAccPower);
			_os_.marshal(eggAccWheel);
			_os_.marshal(eggAccBalance);
			_os_.marshal(eggVehBurst);
			_os_.marshal(eggVehGhost);
			_os_.marshal(eggVehBlade);
			_os_.marshal(eggVehFlame);
			_os_.marshal(nor_prob);
			_os_.marshal(adv_prob);
			_os_.marshal(veh_prob);
			return _os_;
		}

		public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream _os_)
		{
			// The offers are read into the EggsInfos objects created by the constructor.
			eggAllNor.unmarshal(_os_);
			eggAllAdv.unmarshal(_os_);
			eggTen.unmarshal(_os_);
			eggAccPower.unmarshal(_os_);
			eggAccWheel.unmarshal(_os_);
			eggAccBalance.unmarshal(_os_);
			eggVehBurst.unmarshal(_os_);
			eggVehGhost.unmarshal(_os_);
			eggVehBlade.unmarshal(_os_);
			eggVehFlame.unmarshal(_os_);
			// The odds are read only after all ten offers, so a size mismatch in any offer would
			// shift these three ints.
			nor_prob = _os_.unmarshal_int();
			adv_prob = _os_.unmarshal_int();
			veh_prob = _os_.unmarshal_int();
			return _os_;
		}
	}
}
