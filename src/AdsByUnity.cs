/*
 * Shows a Unity Ads video before loading a requested scene, reached by other objects through
 * AdsByUnity.ABU. Awake sets up the ad service, and ShowAd loads the scene straight away whenever
 * no ad can play. GetHtmlFromUri separately reads the first characters of a web page with a
 * blocking request.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class AdsByUnity : MonoBehaviour {

	// For referance from other objects
	public static AdsByUnity ABU;

	private bool TriedToShowAdDuringLevel;

	void Awake () {

		// A second instance destroys only this component, not its GameObject, and leaves ABU
		// unchanged.
		if (ABU != null)
			Destroy(this);
		else
			ABU = this;
	
		if (Advertisement.isSupported) {

			Advertisement.allowPrecache = true;

			if (Application.platform == RuntimePlatform.WP8Player) {
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);			
			}
		}
		else {
			Debug.Log("Platform not supported");
		}
	}


	// Ads

	public void ShowAd (string levelToLoadAfterAd) {

		if (Advertisement.isReady() && Advertisement.isSupported) {

			ShowOptions options = new ShowOptions();
			options.pause = true;
			// The scene loads after the ad for any result, whether finished, skipped or failed.
			options.resultCallback = result => {
				Application.LoadLevel (levelToLoadAfterAd);
			};

			Advertisement.Show (null, options);

			if (!Advertisement.isInitialized && !Advertisement.isShowing)
				Application.LoadLevel (levelToLoadAfterAd);
		}
		else {
			Application.LoadLevel (levelToLoadAfterAd);
		}
	}


	public string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(resource);
		try
		{
			using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse())
			{
				// Status codes 200 through 298 count as success; any other status keeps html
				// empty.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document
						char[] cs = new char[80];
						reader.Read(cs, 0, cs.Length);
						foreach(char ch in cs)
						{
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			// Any exception, including the WebException that GetResponse throws for error
			// statuses, gives an empty string.
			return "";
		}
		return html;
	}
}
