/*
 * Shows the awards held in the static dataList as a grid of three-slot rows, and applies those
 * awards to the user's data. OnEnable clears the old children and rebuilds the view, but only
 * while GameStart.itemsPanel exists. buildView works in two passes: it creates the rows and
 * collects the visible slots in order, then fills the slot with the same index for each award
 * according to its award_type. saveGuanHuaiDeLWYAward is separate and static: it reads a list
 * passed in and updates the GameUser singleton without touching the view.
 */
using UnityEngine;
using System.Collections.Generic;
using gnet;

public class BuildShowItemsGrid : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by every instance and keeps its contents between enables; buildView
	/// only reads it.
	/// </summary>
	public static List<GuanHuaiDeLWYAward> dataList = new List<GuanHuaiDeLWYAward>();
	public GameObject itemsPrefab;
	
	void OnEnable () {
		if(GameStart.itemsPanel != null){
			Clear();
			buildView();
		}
	}
	
	/// <summary>
	/// Hidden slots are never added to _list, so _list[i] always lines up with dataList[i] in the
	/// second pass.
	/// </summary>
	void buildView(){
		List<GameObject> _list = new List<GameObject>();
		
		// For example, 7 awards create rows named "0", "3" and "6", and in the last row slots "1"
		// and "2" are hidden.
		for(int i=0;i<dataList.Count;i+=3){
			GameObject _go = NGUITools.AddChild(this.gameObject, itemsPrefab);
			_go.name = i+"";
			for(int j=0;j<3;j++){
				if(j+i < dataList.Count){
					_list.Add(_go.transform.Find(j+"").gameObject);
				}else{
					NGUITools.SetActive(_go.transform.Find(j+"").gameObject, false);
				}
			}
		}
		
		for(int i=0;i<dataList.Count;i++){
			GuanHuaiDeLWYAward _data = dataList[i];
			
			Transform child = _list[i].transform;
			
			UISprite icosprite = child.Find("itemimg").GetComponent<UISprite>();
			
			CarPart _cp = null;
			GameObject suipian = child.Find("suipian").gameObject;
			// The suipian label is hidden by default, and only design awards turn it back on.
			NGUITools.SetActive(suipian,false);
			switch(_data.award_type){
			    case 1://金币
				    icosprite.atlas = GameStart.instance.atalas_4wdngui;
				    icosprite.spriteName = "金币";
				    child.Find("number").GetComponent<UILabel>().text = _data.num + "";
				    child.Find("lvda").GetComponent<UISprite>().spriteName ="";
				    break;
			    case 7://宝石
				    icosprite.atlas = GameStart.instance.atalas_4wdngui;
				    icosprite.spriteName = "宝石";
				    child.Find("number").GetComponent<UILabel>().text = _data.num + "";
				    child.Find("lvda").GetComponent<UISprite>().spriteName = "";
				    break;		
			    case (int)AwardType.Award_Acc://配件
				    _cp = CarPartDB.GetPart(_data.acc.id);
				    icosprite.atlas = FuckUtils.GetAtlasByCarpartType(_cp.partType);
				    string imgUrl = AssetDB.GetCarpartUrl(_cp.imgAsset,_cp.assetType);
				    icosprite.spriteName = imgUrl;
				    string lvsprit = "";
				    float lvdan = 0;
				    // Property key 100 holds the level as a float and is cast to int for
				    // RandPrefixDB. If the key is missing, or rpc.lv is not 1 to 4, lvda gets an
				    // empty sprite name.
				    if(_data.acc.property.TryGetValue(100,out lvdan)){
							RandPrefix rpc = RandPrefixDB.GetLevel((int)lvdan);
							switch (rpc.lv) {
								case 1:
										lvsprit = "lv da";
										break;
								case 2:
										lvsprit = "lan da";
										break;
								case 3:
										lvsprit = "zi da";
										break;
								case 4:
										lvsprit = "huangtiao";
										break;
								default:
										break;
								}
						}
						child.Find("lvda").GetComponent<UISprite>().spriteName = lvsprit;
				    child.Find("number").GetComponent<UILabel>().text = _cp.name;
				    break;
			    case (int)AwardType.Award_Design:
				    // The chain goes from piece config to its blueprint. bpType 4 takes its image
				    // from a vehicle, using the atlas of the pic sprite under the BlueprintPanel
				    // showItem. bpType 2 takes its image from a car part. Any other type leaves
				    // the icon as the prefab set it.
				    Pieces _config = PiecesDB.GetPieces(_data.id);
				    Blueprint _vd = BlueprintDB.GetBlueprint(BlueprintPiecesDB.getBPByPiecesId(_config.id).BlueprintId);
				    if(_vd.bpType == 4){
							StoreVehicle bd = StoreVehicleDB.GetVehicle(_vd.itemId);
							icosprite.atlas = FuckUtils.FetchControl<UISprite>(GameStart.BlueprintPanel.transform.Find("showItem"),"pic").atlas;
				    	icosprite.spriteName = bd.imgasset;
						}else if(_vd.bpType == 2){
							_cp = CarPartDB.GetPart(_vd.itemId);
				    	icosprite.atlas = FuckUtils.GetAtlasByCarpartType(_cp.partType);
				    	icosprite.spriteName = AssetDB.GetCarpartUrl(_cp.imgAsset,_cp.assetType);
						}
				    child.Find("number").GetComponent<UILabel>().text = _vd.name + " x" + _data.num;
				    child.Find("lvda").GetComponent<UISprite>().spriteName = ChipDB.GetSpriteName(_vd.level);
				    NGUITools.SetActive(suipian,true);
				    suipian.GetComponent<UILabel>().text = _config.name;
				    break;	
			    // The chip icon always uses the atlas for car part type 12.
			    case (int)AwardType.Award_Chip://芯片
				    Chip chip = ChipDB.GetChip(_data.id);
				    child.Find("number").GetComponent<UILabel>().text = chip.name + " x" + _data.num;
				    icosprite.atlas = FuckUtils.GetAtlasByCarpartType(12);
				    icosprite.spriteName = chip.image;
				    child.Find("lvda").GetComponent<UISprite>().spriteName ="";
				    break;
			    // An unknown award type leaves the slot showing the prefab's default icon and
			    // text.
			    default:
				    break;
			}
		}
		
		// Asks UIGrid to lay out the new rows again on its next update.
		GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// Destroy only takes effect at the end of the frame, so each child is also detached here.
	/// Without that, childCount would never drop and the loop would never end.
	/// </summary>
	void Clear(){
		while(transform.childCount != 0){
			Transform t = transform.GetChild(0);
			Destroy(t.gameObject);
			t.parent = null;
		}
	}
	
	/// <summary>
	/// Applies each award to the GameUser singleton by type. Unknown types are skipped.
	/// </summary>
	public static void saveGuanHuaiDeLWYAward(List<GuanHuaiDeLWYAward> _dataList){
		for(int i=0;i<_dataList.Count;i++){
			GuanHuaiDeLWYAward _data = _dataList[i];
			switch(_data.award_type){
			    case 1:
				    Singleton<GameUser>.Instance.FlushMoney(_data.num);
				    break;
			    case 7:
				    Singleton<GameUser>.Instance.FlushGem(_data.num);
				    break;
			    case (int)AwardType.Award_Acc:
				    // The new accessory is stored under the id from MaxAid. A PlayerPrefs flag
				    // keyed by that id followed by m_br.id is set to 1, accslot[0] goes down by
				    // one, and the car part scroll is refreshed.
				    int aid = Singleton<GameUser>.Instance.MaxAid();
				    PlayerPrefs.SetInt(aid.ToString()+Singleton<GameUser>.Instance.m_br.id.ToString(),1);
				    Singleton<GameUser>.Instance.m_vehicles.accs.Add(aid,_data.acc);
				    Singleton<GameUser>.Instance.m_vehicles.accslot[0] -=1;
				    FuckUtils.UpdateCarPartScroll(0);
				    break;
			    case (int)AwardType.Award_Design:
				    Singleton<GameUser>.Instance.FlushDesigns(_data.id,_data.num);
				    break;
			    case (int)AwardType.Award_Chip:
				    Singleton<GameUser>.Instance.FlushChip(_data.id,_data.num);
				    break;
			}
		}
	}
		
}
