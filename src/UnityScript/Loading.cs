/*
 * Loads the Main scene in the background while animating a "Loading" text, and holds back
 * activation while save data is being synced. If the "sync" preference has a login and password,
 * it asks the sync server for a number and downloads every save when that number is newer than the
 * stored one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Loading:MonoBehaviour{
	public TextMesh lText;
	public string[] saves;
	private AsyncOperation async;
	private string[] syncLog;
	private string server = "http://game-sync.example/simulator/sync/";
	private bool loading;

	public IEnumerator Start () {
		async = Application.LoadLevelAsync("Main");
		async.allowSceneActivation = false;
		StartCoroutine(TextLoading());
		if(PlayerPrefs.HasKey("sync")){
			syncLog = PlayerPrefs.GetString("sync").Split(';');
			if(syncLog.Length > 3 && syncLog[0] != string.Empty && syncLog[1] != string.Empty){
				loading = true;
				string url = null;
				url = string.Format(server + "getNum.php?log={0}&pass={1}", System.Uri.EscapeDataString(syncLog[0]), System.Uri.EscapeDataString(syncLog[1]));
				url += "&t=" + Random.value;
				Debug.Log(server + "getNum.php?log=" + syncLog[0]);
				WWW www = new WWW(url);
				yield return www;
				if (string.IsNullOrEmpty (www.error)) {
					if(CheckCode(www.text) && (syncLog[2] == string.Empty || CheckCode(syncLog[2])))
						if(syncLog[2].Length > 0 && int.Parse(www.text) > int.Parse(syncLog[2]) || syncLog[2] == string.Empty){
							Debug.Log("load");
							syncLog[2] = www.text;
							for(var i = 0; i < saves.Length; i++){
								url = string.Format(server + "get{2}.php?log={0}&pass={1}", System.Uri.EscapeDataString(syncLog[0]), System.Uri.EscapeDataString(syncLog[1]), (i + 1));		
								url += "&t=" + Random.value;
								www = new WWW(url);
								yield return www;
								if(string.IsNullOrEmpty (www.error) && www.text != "logerror" && www.text.Length > 0){
									PlayerPrefs.SetString(saves[i], www.text);
									Debug.Log("Loaded " + saves[i] + ":\n" + www.text);
								}
							}
						}
					PlayerPrefs.SetString("sync", syncLog[0] + ";" + syncLog[1] + ";" + syncLog[2] + ";" + syncLog[3]);
				}
				loading = false;
			}
		}
	}

	/// <summary>
	/// At most six characters keeps int.Parse below overflow, and the "logerror" reply is refused.
	/// </summary>
	public bool CheckCode (string v) {
		return v != "logerror" && v.Length < 7 && v.Length > 0 && int.TryParse(v, out _);
	}

	public IEnumerator TextLoading () {
		var i = 0;
		var loop = 0;
		// A dot is added every 0.03 seconds and the text resets after each fourth dot. The scene
		// activates on the fourth reset check once loading is false, which ends the loop.
		while(i < 4){
			lText.text += ".";
			i++;
			if(i > 3){
				loop++;
				if(async != null && loop > 3 && !loading)
					async.allowSceneActivation = true;
				else{
					lText.text = "Loading";
					i = 0;
				}
			}
			yield return new WaitForSeconds(0.03f);
		}
	}
}
