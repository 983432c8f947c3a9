/*
 * Runs the egg draw panel of the shop. OnEnable resets it to its menu, sends a RequestEggsInfos to
 * the server and picks free or buy buttons from the TimeCount remaining times, and Update then
 * counts those times down and swaps to the free button when they run out. setPrice fills the price
 * labels from the static eggsInfo entries and hands each click controller the price actually
 * charged. The playEgg overloads take server results, deduct the price held in ep from money or
 * gems, record the won item with GameUser and fill a result page under shangchengPanel. OnClickCar
 * and OnClickPart switch between the menu and two sub-pages, with Utils.eggMenu marking which is
 * showing.
 */
using UnityEngine;
using gnet;
using System;
using System.Collections.Generic;
public class niudanpanelInit : MonoBehaviour {
    public UILabel time_nor;
    public UILabel time_adv;
    /// <summary>
    /// Each free/goumai pair shows exactly one button: free once the matching TimeCount remaining
    /// time has run out, goumai while it is still counting.
    /// </summary>
    public UIButton free_nor;
    public UIButton free_adv;


    public UIButton goumai_nor;
    public UIButton goumai_adv;

    public UILabel time_allegg;
    public UIButton free_allegg;


    public UIButton goumai_allegg;

    /// <summary>
    /// setPrice writes GetPrice1 text into these; each label's parent must hold a "Sprite" child
    /// and the click component that receives the real price.
    /// </summary>
    public UILabel price_all_nor;
    public UILabel price_all_adv;
    public UILabel price_ten;
    public UILabel price_acc_power;
    public UILabel price_acc_wheel;
    public UILabel price_acc_balance;
    public UILabel price_v_burst;
    public UILabel price_v_ghost;
    public UILabel price_v_blade;
    public UILabel price_v_flame;
    /// <summary>
    /// Filled from GetPrice2 only.
    /// </summary>
    public UILabel price_all_nor2;
    public UILabel price_all_adv2;
    public UILabel price_ten2;
    public UILabel price_acc_power2;
    public UILabel price_acc_wheel2;
    public UILabel price_acc_balance2;
    public UILabel price_v_burst2;
    public UILabel price_v_ghost2;
    public UILabel price_v_blade2;
    public UILabel price_v_flame2;
    
    /// <summary>
    /// Price deducted by both playEgg overloads; while it is null they return at once, so there is
    /// neither a deduction nor a result page.
    /// </summary>
    public eggPrice ep;

    DateTime dt;
	// Use this for initialization
	void Start () {
        dt = new DateTime();
	}
	
	// Update is called once per frame
	void Update () {
        // Editions 1 and 2 skip the countdown entirely; InitTime hides the all-egg timer and free
        // button for them.
        if (Utils.Edition == 1 || Utils.Edition == 2)
        {
            return;
        }
        // Counts only while the buy button is showing; once the remaining time is 0 or less the
        // free button replaces it and this check stops until the buy button is shown again.
        if (goumai_nor.gameObject.active)
        {
            if (TimeCount.egg_nor_remain > 0)
            {
                this.ShowTime(TimeCount.egg_nor_remain, time_nor);
            }
            else
            {
                free_nor.gameObject.SetActive(true);
                goumai_nor.gameObject.SetActive(false);
            }
        }
        if (goumai_allegg.gameObject.active)
        {
            if (TimeCount.egg_all_remain > 0)
            {
                this.ShowTime(TimeCount.egg_all_remain, time_allegg);
            }
            else
            {
                free_allegg.gameObject.SetActive(true);
                goumai_allegg.gameObject.SetActive(false);
            }
        }
	}

    /// <summary>
    /// Must run after every eggsInfo entry is assigned. For each egg the label shows the first
    /// price pair, the sibling sprite shows that pair's currency, and the click component on the
    /// label's parent gets GetRealPrice, which is the second pair during the sale window, so a
    /// component's ep can differ from the label beside it.
    /// </summary>
    public void setPrice()
    {
        Debug.Log("set price");
        // eggAllNor and eggAllAdv expect a dijiniudanclick on the label's parent, eggTen a
        // tenfoldeggclick, the part entries PartEggClick and the vehicle entries EggCar; each
        // helper reports an error when that component is missing.
        price_all_nor.text = eggsInfo.GetPrice1(eggsInfo.eggAllNor).price;
        setSprite1(price_all_nor.transform, eggsInfo.eggAllNor);
        SetOldAccPrice(price_all_nor.transform, eggsInfo.eggAllNor);

        price_all_adv.text = eggsInfo.GetPrice1(eggsInfo.eggAllAdv).price;
        setSprite1(price_all_adv.transform, eggsInfo.eggAllAdv);
        SetOldAccPrice(price_all_adv.transform, eggsInfo.eggAllAdv);

        price_ten.text = eggsInfo.GetPrice1(eggsInfo.eggTen).price;
        setSprite1(price_ten.transform, eggsInfo.eggTen);
        SetTenPrice(price_ten.transform, eggsInfo.eggTen);

        price_acc_power.text = eggsInfo.GetPrice1(eggsInfo.eggAccPower).price;
        setSprite1(price_acc_power.transform, eggsInfo.eggAccPower);
        SetRealAccPrice(price_acc_power.transform, eggsInfo.eggAccPower);

        price_acc_wheel.text = eggsInfo.GetPrice1(eggsInfo.eggAccWheel).price;
        setSprite1(price_acc_wheel.transform, eggsInfo.eggAccWheel);
        SetRealAccPrice(price_acc_wheel.transform, eggsInfo.eggAccWheel);
        price_acc_balance.text = eggsInfo.GetPrice1(eggsInfo.eggAccBalance).price;
        setSprite1(price_acc_balance.transform, eggsInfo.eggAccBalance);
        SetRealAccPrice(price_acc_balance.transform, eggsInfo.eggAccBalance);

        price_v_burst.text = eggsInfo.GetPrice1(eggsInfo.eggVehBurst).price;
        setSprite1(price_v_burst.transform, eggsInfo.eggVehBurst);
        SetRealCarPrice(price_v_burst.transform, eggsInfo.eggVehBurst);

        price_v_ghost.text = eggsInfo.GetPrice1(eggsInfo.eggVehGhost).price;
        setSprite1(price_v_ghost.transform, eggsInfo.eggVehGhost);
        SetRealCarPrice(price_v_ghost.transform, eggsInfo.eggVehGhost);

        price_v_blade.text = eggsInfo.GetPrice1(eggsInfo.eggVehBlade).price;
        setSprite1(price_v_blade.transform, eggsInfo.eggVehBlade);
        SetRealCarPrice(price_v_blade.transform, eggsInfo.eggVehBlade);

        price_v_flame.text = eggsInfo.GetPrice1(eggsInfo.eggVehFlame).price;
        setSprite1(price_v_flame.transform, eggsInfo.eggVehFlame);
        SetRealCarPrice(price_v_flame.transform, eggsInfo.eggVehFlame);


        // These labels get text only, with no currency sprite and no component update.
        price_all_nor2.text = eggsInfo.GetPrice2(eggsInfo.eggAllNor).price;
        price_all_adv2.text = eggsInfo.GetPrice2(eggsInfo.eggAllAdv).price;
        price_ten2.text = eggsInfo.GetPrice2(eggsInfo.eggTen).price;
        price_acc_power2.text = eggsInfo.GetPrice2(eggsInfo.eggAccPower).price;
        price_acc_wheel2.text = eggsInfo.GetPrice2(eggsInfo.eggAccWheel).price;
        price_acc_balance2.text = eggsInfo.GetPrice2(eggsInfo.eggAccBalance).price;
        price_v_burst2.text = eggsInfo.GetPrice2(eggsInfo.eggVehBurst).price;
        price_v_ghost2.text = eggsInfo.GetPrice2(eggsInfo.eggVehGhost).price;
        price_v_blade2.text = eggsInfo.GetPrice2(eggsInfo.eggVehBlade).price;
        price_v_flame2.text = eggsInfo.GetPrice2(eggsInfo.eggVehFlame).price;
    }

    /// <summary>
    /// The four Set...Price helpers differ only in the component they look up on the label's
    /// parent; each stores GetRealPrice in that component's ep for its click handler to use.
    /// </summary>
    void SetTenPrice(Transform t, EggsInfos egg)
    {
        tenfoldeggclick ctl = t.parent.GetComponent<tenfoldeggclick>();
        if (ctl == null)
        {
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(20000));
        }
        ctl.ep = eggsInfo.GetRealPrice(egg);
    }

    void SetOldAccPrice(Transform t, EggsInfos egg)
    {
        dijiniudanclick ctl = t.parent.GetComponent<dijiniudanclick>();
        if (ctl == null)
        {
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(20000));
        }
        ctl.ep = eggsInfo.GetRealPrice(egg);
    }

    void SetRealAccPrice(Transform t, EggsInfos egg)
    {
        PartEggClick ctl = t.parent.GetComponent<PartEggClick>();
        if (ctl == null)
        {
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(20000));
        }
        ctl.ep = eggsInfo.GetRealPrice(egg);
    }

    void SetRealCarPrice(Transform t, EggsInfos egg)
    {
        EggCar ctl = t.parent.GetComponent<EggCar>();
        if (ctl == null)
        {
            MainStart.ShowError(ServerCodeDB.GetCodeInfo(20000));
        }
        ctl.ep = eggsInfo.GetRealPrice(egg);
    }

    void setSprite1(Transform t, EggsInfos e)
    {
        // Names the sprite of the parent's "Sprite" child by ServerCodeDB.GetCodeInfo of the
        // GetPrice1 type, 0 or 1; an invalid price pair falls back to type 0.
        UISprite sprite = t.parent.transform.Find("Sprite").GetComponent<UISprite>();
        sprite.spriteName = ServerCodeDB.GetCodeInfo(eggsInfo.GetPrice1(e).type);
    }

    public void InitEggPanel()
    {
        // Clearing eggMenu marks the menu page as current; OnClickCar and OnClickPart set it back
        // to true when a sub-page opens.
        Utils.eggMenu = false;
        this.transform.Find("menu").gameObject.SetActive(true);
        this.transform.Find("niudanfenyePanel").gameObject.SetActive(false);
    }

    public void OnClickCar()
    {
        this.transform.Find("menu").gameObject.SetActive(false);
        this.transform.Find("niudanfenyePanel").gameObject.SetActive(true);
        // Only one of center_part and center_car is active at a time; the InitPanel refresh is
        // skipped when the page lacks its panel component.
        this.transform.Find("niudanfenyePanel/center_part").gameObject.SetActive(false);
        this.transform.Find("niudanfenyePanel/center_car").gameObject.SetActive(true);
        CarEggPanel ctl = this.transform.Find("niudanfenyePanel/center_car").GetComponent<CarEggPanel>();
        if (ctl != null)
        {
            ctl.InitPanel();
        }
        Utils.eggMenu = true;
    }

    public void OnClickPart()
    {
        this.transform.Find("menu").gameObject.SetActive(false);
        this.transform.Find("niudanfenyePanel").gameObject.SetActive(true);
        this.transform.Find("niudanfenyePanel/center_part").gameObject.SetActive(true);
        this.transform.Find("niudanfenyePanel/center_car").gameObject.SetActive(false);
        PartEggPanel ctl = this.transform.Find("niudanfenyePanel/center_part").GetComponent<PartEggPanel>();
        if (ctl != null)
        {
            ctl.InitPanel();
        }
        Utils.eggMenu = true;
    }

    public void InitTime()
    {
        // Editions 1 and 2 hide the all-egg free button and the parent of its timer label, leaving
        // the normal-egg buttons as they are.
        if (Utils.Edition == 1 || Utils.Edition == 2)
        {
            free_allegg.gameObject.SetActive(false);
            time_allegg.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // Exactly 0 shows the free button; any other value, negative included, shows the buy
            // button, and Update swaps to free on its next frame if the value is not positive.
            if (TimeCount.egg_nor_remain == 0)
            {
                free_nor.gameObject.SetActive(true);
                goumai_nor.gameObject.SetActive(false);
            }
            else
            {
                free_nor.gameObject.SetActive(false);
                goumai_nor.gameObject.SetActive(true);
            }
            if (TimeCount.egg_all_remain == 0)
            {
                free_allegg.gameObject.SetActive(true);
                goumai_allegg.gameObject.SetActive(false);
            }
            else
            {
                free_allegg.gameObject.SetActive(false);
                goumai_allegg.gameObject.SetActive(true);
            }
        }
    }
    public void OnEnable()
    {
        // The panel is reset to its menu first, then the egg info request goes out, and InitTime
        // runs right after the send using whatever TimeCount holds at that moment.
        this.InitEggPanel();
        RequestEggsInfos rei = new RequestEggsInfos();

        MainStart.manager.SendProtocol(rei);
        this.InitTime();
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds, dropping fractions: 3725.5 gives h 1, m as
    /// 125.5 / 60 cast to 2 and r as 5.5 cast to 5, so the label reads 01:02:05. D2 pads to two
    /// digits but does not cap, so 100 hours or more shows three hour digits.
    /// </summary>
    void ShowTime(float remainTime, UILabel label)
    {
        int h = (int)(remainTime / 3600);
        int m = (int)((remainTime - h * 3600) / 60);
        int r = (int)(remainTime % 60);

        string s = h.ToString("D2") + ":" + m.ToString("D2") + ":";
        s += r.ToString("D2");
        if (label != null)
        {
            label.text = s;
        }
    }

    /// <summary>
    /// Handles a part-only result: deducts the ep price, installs rae.acc on the user, hides
    /// center_part and shows the "gaoji" result node with its tween played forward.
    /// </summary>
    public void playEgg(ReturnAccEgg rae) {
        Debug.Log("acc" + rae.acc);
        if (ep == null)
        {
            return;
        }
        // Type 0 charges money and type 1 gems, and ep.price must hold an integer for int.Parse;
        // any other type charges nothing.
        if (ep.type == 0)
        {
            Singleton<GameUser>.Instance.FlushMoney(-int.Parse(ep.price));
        }
        else if (ep.type == 1)
        {
            Singleton<GameUser>.Instance.FlushGem(-int.Parse(ep.price));
        }
        string flag = "gaoji";
        Singleton<GameUser>.Instance.InstallPart(rae.acc);
        
        GameStart.shangchengPanel.transform.Find("niudanpanel/niudanfenyePanel/center_part").gameObject.SetActive(false);
        Transform nd = GameStart.shangchengPanel.transform.Find("niudanpanel/" + flag);
        nd.gameObject.SetActive(true);
        UIPlayTween tween = nd.GetComponent<UIPlayTween>();
        if (tween != null)
        {
            tween.Play(true);
        }
        CarPart part = CarPartDB.GetPart(rae.acc.id);
        Transform right = nd.Find("right");
        FuckUtils.FetchControl<UILabel>(right, "itemname").text = part.name;
        // Stats are scaled by the Utils ratios and rounded to whole numbers for display; power and
        // endurance are shown unscaled.
        FuckUtils.FetchControl<UILabel>(right, "guowan").text = Mathf.RoundToInt(part.curveStability * Utils.STA_RATIO).ToString();
        FuckUtils.FetchControl<UILabel>(right, "jiasu").text = Mathf.RoundToInt(part.acceleration * Utils.ACC_RATIO).ToString();
        FuckUtils.FetchControl<UILabel>(right, "jisu").text = Mathf.RoundToInt(part.topSpeed * Utils.BURST_RATIO).ToString();
        FuckUtils.FetchControl<UILabel>(right, "papo").text = Mathf.RoundToInt(part.slopeStability * Utils.STA_RATIO).ToString();
        FuckUtils.FetchControl<UILabel>(right, "zhixian").text = Mathf.RoundToInt(part.linearStability * Utils.STA_RATIO).ToString();
        FuckUtils.FetchControl<UILabel>(right, "zhongliang").text = Mathf.RoundToInt(part.mass * Utils.MASS_RATIO).ToString();
        FuckUtils.FetchControl<UILabel>(right, "jiedian").text = part.maxPower.ToString();
        FuckUtils.FetchControl<UILabel>(right, "naimo").text = part.maxEndure.ToString();
        UISprite pic = FuckUtils.FetchControl<UISprite>(right, "itembg/itemimg");
        pic.atlas = FuckUtils.GetAtlasByCarpartType(part.partType);
        pic.spriteName = AssetDB.GetCarpartUrl(part.imgAsset, part.assetType);
        Debug.Log("url:" +AssetDB.GetCarpartUrl(part.imgAsset, part.assetType));
        FuckUtils.FetchControl<UILabel>(right, "leibie").text = CarPartDB.GetPartType(part.partType);
        FuckUtils.FetchControl<UILabel>(right, "cp").text = "CP:" + part.spendCP;
        string rankTag = string.Empty;
        //点亮当前级数
        Dictionary<string, float> dict = new Dictionary<string, float>();
        // RetriveProperty fills rankTag, used as the rank sprite name, and dict, whose entries
        // become the property rows below.
        AccEntity.RetriveProperty(rae.acc, out rankTag, dict);
        FuckUtils.FetchControl<UISprite>(right, "dengjibiaoqian").spriteName = rankTag;
        //设置属性
        int i = 1;
        // Up to four entries other than "max" fill slots jiashuxing1 to 4 in enumeration order;
        // keys max, A, B fill slots 1 and 2 and leave i at 3, so the loop below clears slots 3 and
        // 4. With more than four entries the break leaves i at 5 and nothing is cleared.
        foreach (var p in dict)
        {
            if (p.Key == "max") continue;
            string propertyNode = "jiashuxing" + i.ToString();
            FuckUtils.FetchControl<UILabel>(right, propertyNode).text = p.Key;
            FuckUtils.FetchControl<UILabel>(right, propertyNode + "shuzhi").text = p.Value.ToString();
            i++;
            if (i > 4) break;
        }
        //清空没有设置的属性
        for (; i <= 4; i++)
        {
            string propertyNode = "jiashuxing" + i.ToString();
            FuckUtils.FetchControl<UILabel>(right, propertyNode).text = string.Empty;
            FuckUtils.FetchControl<UILabel>(right, propertyNode + "shuzhi").text = string.Empty;
        }
    }


    /// <summary>
    /// item_type chooses the result page, but the ep price is deducted before the switch, so a
    /// Vehicle result or an unlisted type is charged and shows no page here.
    /// </summary>
    public void playEgg(ReturnEgg re)
    {
        Debug.Log("flag"+re.item_type);
        Debug.Log("item"+re.item);
        Debug.Log("acc" + re.acc);
        if (ep == null)
        {
            return;
        }
        if (ep.type == 0)
        {
            Singleton<GameUser>.Instance.FlushMoney(-int.Parse(ep.price));
        }
        else if (ep.type == 1)
        {
            Singleton<GameUser>.Instance.FlushGem(-int.Parse(ep.price));
        }
        string flag = "diji";
        switch (re.item_type)
        {
            // Same flow as the ReturnAccEgg overload, but on the "diji" result node.
            case (int)AwardType.Award_Acc:
                
                Singleton<GameUser>.Instance.InstallPart(re.acc);
                
                GameStart.shangchengPanel.transform.Find("niudanpanel/niudanfenyePanel/center_part").gameObject.SetActive(false);
                Transform nd = GameStart.shangchengPanel.transform.Find("niudanpanel/" + flag);
                nd.gameObject.SetActive(true);
                UIPlayTween tween = nd.GetComponent<UIPlayTween>();
                if (tween != null) 
                { 
                    tween.Play(true);
                }
                CarPart part = CarPartDB.GetPart(re.acc.id);
                Transform right = nd.Find("right");
                FuckUtils.FetchControl<UILabel>(right, "itemname").text = part.name;
                FuckUtils.FetchControl<UILabel>(right, "guowan").text =Mathf.RoundToInt( part.curveStability * Utils.STA_RATIO).ToString();
                FuckUtils.FetchControl<UILabel>(right, "jiasu").text =Mathf.RoundToInt( part.acceleration * Utils.ACC_RATIO).ToString();
                FuckUtils.FetchControl<UILabel>(right, "jisu").text =Mathf.RoundToInt( part.topSpeed * Utils.BURST_RATIO).ToString();
                FuckUtils.FetchControl<UILabel>(right, "papo").text =Mathf.RoundToInt( part.slopeStability * Utils.STA_RATIO).ToString();
                FuckUtils.FetchControl<UILabel>(right, "zhixian").text =Mathf.RoundToInt( part.linearStability * Utils.STA_RATIO).ToString();
                FuckUtils.FetchControl<UILabel>(right, "zhongliang").text = Mathf.RoundToInt(part.mass * Utils.MASS_RATIO).ToString();
                FuckUtils.FetchControl<UILabel>(right, "jiedian").text = part.maxPower.ToString();
                FuckUtils.FetchControl<UILabel>(right, "naimo").text = part.maxEndure.ToString();
                UISprite pic=FuckUtils.FetchControl<UISprite>(right, "itembg/itemimg");
                pic.atlas = FuckUtils.GetAtlasByCarpartType(part.partType);
                pic.spriteName = AssetDB.GetCarpartUrl(part.imgAsset, part.assetType);
                Debug.Log("url:" + AssetDB.GetCarpartUrl(part.imgAsset, part.assetType));
                FuckUtils.FetchControl<UILabel>(right, "leibie").text = CarPartDB.GetPartType(part.partType);
                FuckUtils.FetchControl<UILabel>(right, "cp").text = "CP:"+part.spendCP.ToString();
                string rankTag = string.Empty;
                //点亮当前级数
                Dictionary<string, float> dict = new Dictionary<string, float>();
                AccEntity.RetriveProperty(re.acc, out rankTag, dict);
                FuckUtils.FetchControl<UISprite>(right, "dengjibiaoqian").spriteName = rankTag;
                //设置属性
                int i = 1;
                foreach (var p in dict)
                {
                    if (p.Key == "max") continue;
                    string propertyNode = "jiashuxing" + i.ToString();
                    FuckUtils.FetchControl<UILabel>(right, propertyNode).text = p.Key;
                    FuckUtils.FetchControl<UILabel>(right, propertyNode + "shuzhi").text = p.Value.ToString();
                    i++;
                    if (i > 4) break;
                }
                //清空没有设置的属性
                for (; i <=4; i++)
                {
                    string propertyNode = "jiashuxing" + i.ToString();
                    FuckUtils.FetchControl<UILabel>(right, propertyNode).text = string.Empty;
                    FuckUtils.FetchControl<UILabel>(right, propertyNode + "shuzhi").text = string.Empty;
                }
                break;
            case (int)AwardType.Award_Chip:
                Debug.Log("chip");
                // The chip is looked up by re.item, one is added to the user's count, and its stat
                // fields are shown without ratio scaling; appending string.Empty turns each value
                // into text.
                flag = "xinpiangaoji";
                Chip chip = ChipDB.GetChip(re.item);
                Singleton<GameUser>.Instance.FlushChip(chip.id, 1);
                
                GameStart.shangchengPanel.transform.Find("niudanpanel/niudanfenyePanel/center_part").gameObject.SetActive(false);
                Transform xpgj = GameStart.shangchengPanel.transform.Find("niudanpanel/" + flag);
                xpgj.gameObject.SetActive(true);
                UIPlayTween tween2 = xpgj.GetComponent<UIPlayTween>();
                if (tween2 != null)
                {
                    tween2.Play(true);
                }
                Transform right2 = xpgj.Find("right");
                FuckUtils.FetchControl<UILabel>(right2, "itemname").text = chip.name + string.Empty;
                FuckUtils.FetchControl<UILabel>(right2, "guowan").text = chip.guowan + string.Empty;
                FuckUtils.FetchControl<UILabel>(right2, "jiasu").text = chip.jiasu + string.Empty;
                FuckUtils.FetchControl<UILabel>(right2, "jisu").text = chip.jisu + string.Empty;
                FuckUtils.FetchControl<UILabel>(right2, "papo").text = chip.papo + string.Empty;
                FuckUtils.FetchControl<UILabel>(right2, "zhixian").text = chip.zhixian + string.Empty;
                FuckUtils.FetchControl<UILabel>(right2, "zhongliang").text = chip.zhongliang + string.Empty;
                FuckUtils.FetchControl<UILabel>(right2, "jiedian").text = chip.dianliang + string.Empty;
                FuckUtils.FetchControl<UILabel>(right2, "naimo").text = chip.naijiu + string.Empty;
                UISprite pic2 = FuckUtils.FetchControl<UISprite>(right2, "itembg/itemimg");
                // The atlas and category text come from fixed lookups, part type 12 and note 5,
                // not from the chip itself.
                pic2.atlas = FuckUtils.GetAtlasByCarpartType(12);
                pic2.spriteName = chip.image;
                FuckUtils.FetchControl<UILabel>(right2, "leibie").text = NoteDB.GetNote(5).text;
                FuckUtils.FetchControl<UILabel>(right2, "cp").text = "CP:"+chip.cp;
                Debug.Log("url:" + chip.name);
                break;
            case (int)AwardType.Award_Design:
                Debug.Log("design");
                flag = "suipianniudan";
                // re.item gives the piece, the piece gives its BlueprintPieces link and that gives
                // the blueprint whose name heads the page; one piece is added to the user.
                Pieces pieces = PiecesDB.GetPieces(re.item);
                BlueprintPieces bpp = BlueprintPiecesDB.getBPByPiecesId(pieces.id);
                Blueprint bp = BlueprintDB.GetBlueprint(bpp.BlueprintId);
                Singleton<GameUser>.Instance.FlushDesigns(pieces.id, 1);
                
                GameStart.shangchengPanel.transform.Find("niudanpanel/niudanfenyePanel/center_part").gameObject.SetActive(false);
                Transform sp = GameStart.shangchengPanel.transform.Find("niudanpanel/" + flag);
                sp.gameObject.SetActive(true);
                UIPlayTween tween3 = sp.GetComponent<UIPlayTween>();
                if (tween3 != null)
                {
                    tween3.Play(true);
                }
                Transform right3 = sp.Find("right");
                FuckUtils.FetchControl<UILabel>(right3, "itemname").text = bp.name;
                FuckUtils.FetchControl<UILabel>(right3, "suipian").text = pieces.name;
                FuckUtils.FetchControl<UISprite>(right3, "dengjibiaoqian").spriteName = ChipDB.GetSpriteName(pieces.level);
                FuckUtils.FetchControl<UILabel>(right3, "suipianname").text = bp.name + "(" + pieces.name + ")";
                string bpName = null;
                UISprite pic3 = FuckUtils.FetchControl<UISprite>(right3, "itembg/itemimg");
                // bpType 4 takes its image from StoreVehicleDB with the atlas of BlueprintPanel's
                // showItem/pic sprite, and bpType 2 from CarPartDB; for any other bpType the image
                // stays as it was and the category label is set to null.
                if (bp.bpType == 4)
                { 
                    StoreVehicle carItem = StoreVehicleDB.GetVehicle(bp.itemId);
                    pic3.atlas = FuckUtils.FetchControl<UISprite>(GameStart.BlueprintPanel.transform.Find("showItem"), "pic").atlas;
                    pic3.spriteName = carItem.imgasset;
                    bpName = NoteDB.GetNote(6).text;
                }else if (bp.bpType == 2)
                {
                    CarPart partItem = CarPartDB.GetPart(bp.itemId);
                    pic3.atlas = FuckUtils.GetAtlasByCarpartType(partItem.partType);
                    pic3.spriteName = AssetDB.GetCarpartUrl(partItem.imgAsset, partItem.assetType);
                    bpName = CarPartDB.GetPartType(partItem.partType);
                }
                FuckUtils.FetchControl<UILabel>(right3, "suipian").text = pieces.name;
                FuckUtils.FetchControl<UILabel>(right3, "leibie").text = bpName;
                break;
            case (int)AwardType.Award_Vehicle:
                break;
        }
    }
}
