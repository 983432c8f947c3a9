/*
 * Drives a chat panel by polling: opening starts a repeating timeTick that asks for chats from the
 * shared index. Sending restarts that poll and shows a ten-second countdown, and closing only
 * stops the requests. liaotiangetchatevent overwrites index with each reply's index, so every poll
 * continues from the last one. A first open after Start fetches everything with index -1.
 */
using UnityEngine;
using System.Collections;
using gnet;
using AssemblyCSharp;

public class liaotianEvent : MonoBehaviour {
	
	public static int index = -1;
	private static bool openflag = false;
	private static bool firstflag = true;

	void Start () {
		firstflag = true;
	}
	
	void Update () {
		
	}
	
	void timeTick() {
		// Closing leaves the invoke running; this flag is what stops the requests.
		if (openflag) {
			RequestGetChat rgc = new RequestGetChat ();
			rgc.index = index;
			MainStart.manager.SendProtocol (rgc);
			MainStart.Loading (false, 0);
		}

	}
	
	public void OnClicksend(){
		string txt = FuckUtils.FetchControl<UILabel> (GameStart.liaotianPanel.transform, "kuangti/input/info/Label").text.Trim ();

		// Empty text shows the code-98 message. Text over 34 characters, for example 35, shows an
		// error and clears the input.
		if(txt ==  string.Empty )
		{
			
			MainStart.ShowError(ServerCodeDB.GetCodeInfo(98));
			return;
		}

		else if (34 < txt.Length) {
			MainStart.ShowError("输入内容超过指定长度,请重新输入!");
			FuckUtils.FetchControl<UIInput> (GameStart.liaotianPanel.transform, "kuangti/input/info").value = string.Empty;
			FuckUtils.FetchControl<UILabel> (GameStart.liaotianPanel.transform, "kuangti/input/info/Label").text = string.Empty;
			return;
		}
		if (txt.Length <= 0) {
			return;
		}
		CancelInvoke("timeTick");
		RequestAddChat rac = new RequestAddChat ();
		rac.chat_text = txt;
		MainStart.manager.SendProtocol (rac);		
		FuckUtils.FetchControl<UIInput> (GameStart.liaotianPanel.transform, "kuangti/input/info").value = string.Empty;
		FuckUtils.FetchControl<UILabel> (GameStart.liaotianPanel.transform, "kuangti/input/info/Label").text = string.Empty;
		GameStart.liaotianPanel.Update();
		MainStart.Loading (false, 0);
		// Polling is cancelled and restarted with no delay, so a fetch follows the sent line at
		// once.
		InvokeRepeating("timeTick", 0, 5.0f * Time.timeScale);
		StartCoroutine(waitPlay());
		
	}
	IEnumerator waitPlay()
	{
		FuckUtils.FetchControl<UILabel>(GameStart.liaotianPanel.transform, "kuangti/jsq").gameObject.SetActive(true);
		int i = 10;
		while(i > 0)
		{
			FuckUtils.FetchControl<UILabel>(GameStart.liaotianPanel.transform, "kuangti/jsq").text = i.ToString();
			yield return new WaitForSeconds(1.0f * Time.timeScale);
			i--;
		}
		FuckUtils.FetchControl<UILabel>(GameStart.liaotianPanel.transform, "kuangti/jsq").gameObject.SetActive(false);
	}

	public void OnClickopen(){
		if(firstflag)
		{
			// The first open waits 5 seconds before polling because it sends its own full fetch
			// with index -1 right away.
			InvokeRepeating("timeTick", 5.0f, 5.0f * Time.timeScale);
			RequestGetChat rgc = new RequestGetChat();
			rgc.index = -1;
			MainStart.manager.SendProtocol(rgc);
			MainStart.Loading(false, 0);
		}
		else
		{
			CancelInvoke("timeTick");
			

			InvokeRepeating("timeTick", 0, 5.0f * Time.timeScale);
		}
		openflag = true;


	}
	public void OnClickclose(){
		openflag = false;
		firstflag = false;
	}

}
