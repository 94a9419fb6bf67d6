/*
 * Scene singleton that talks to the game server through coroutines built on UnityWebRequest.
 * SaveUserData converts any object to JSON and POSTs it with the user's facebookId. GetUserData
 * fetches a record by id; when the reply parses, it stores the record as UserData and raises
 * UserDataChanged. SubmitCurrentLevel sends id, level and medal in a query string. On "success" it
 * updates the player's own entry in the friend list when Facebook login is active. Failures are
 * only logged and never retried.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;
using UnityEngine.Networking;
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core;

public class ServerManager : MonoBehaviour {

    static ServerManager instance = null;

    public static ServerManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void SaveUserData(object data)
    {
        // Json.NET serializes the public members of data with its default settings.
        string result = JsonConvert.SerializeObject(data);
        StartCoroutine(SendSaveUserDataRequest(result));
    }

    IEnumerator SendSaveUserDataRequest(string data)
    {
        string url = NetworkConfig.SaveUserDataAddress;
        string id = UserDataManager.Instance.GetService().facebookId;
        Debug.Log("url " + url);
        Debug.Log("#############################save user data content " + data);
        Debug.Log("#############################save user data id : " + id);
        WWWForm form = new WWWForm();
        // The server receives two form fields: "id" and "data" holding the JSON text.
        form.AddField("id", id);
        form.AddField("data", data);
        UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }

        // Logs a custom "response" header when the server sends one.
        if (www.GetResponseHeader("response") != null)
        {
            Debug.Log(www.GetResponseHeader("response"));
        }
        // Releases the request's native resources once the response has been handled.
        www.Dispose();
    }

    public void GetUserData(string id)
    {
        // id is joined to the address as is, with no escaping.
        string url = NetworkConfig.GetUserDataAddress + id;
        StartCoroutine(SendGetUserDataRequest(url,id));
    }

   IEnumerator SendGetUserDataRequest(string url, string id)
    {
        UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.Send();
        string rawData = www.downloadHandler.text;
        // Three outcomes: an empty body is logged, the literal "NoData" means nothing is saved,
        // and anything else is treated as JSON.
        if (rawData == null || rawData == string.Empty)
        {
            Debug.Log("GetUserData: return null");
        }
        else if (rawData == "NoData")
        {
            Debug.Log("GetUserData: no data");
        }
        else
        {
            Debug.Log("GetUserData " + rawData);
            // Parse or store errors are caught, so the coroutine still reaches Dispose.
            try
            {
                UserData data = JsonConvert.DeserializeObject<UserData>(rawData);
                UserDataManager.Instance.SetUserData(data);
                // The event fires only after SetUserData, so listeners read the new data.
                EventManager.Instance.TriggerEvent(EventID.UserDataChanged);
            }
            catch (System.Exception ex)
            {
                Debug.Log("expection" + ex);
            }
        }
        www.Dispose();
    }

    IEnumerator SendData(string url)
    {
        WWWForm form = new WWWForm();
        UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }

        if (www.GetResponseHeader("response") != null)
        {
            Debug.Log(www.GetResponseHeader("response"));
        }
        www.Dispose();
    }

    #region leader board

    public void SubmitCurrentLevel()
    {
        StartCoroutine(SubmitLevel());
    }

    private IEnumerator SubmitLevel()
    {
        // Waits one frame before reading the user's values.
        yield return null;
        // The values are joined into the query string without escaping.
        string levelData = "id=" + ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().facebookId +
                            "&level=" + ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().level +
                            "&medal=" + ElbeLor.GameEngine.Common.UserDataManager.Instance.GetService().medal;
        string url = NetworkConfig.SubmitScoreAddress + levelData;
		UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();
        string rawData = www.downloadHandler.text;
        if (string.IsNullOrEmpty(rawData))
        {
            Debug.Log("Network Error.");
        }
        else if (rawData == "success")
        {
            Debug.Log("Successfully submitted level data to server.");

			if (FacebookUtilities.Instance && FacebookUtilities.Instance.CheckFacebookLogin())
		    {
				FacebookUtilities.Instance.UpdateMyInfoInFriendList();
		    }
		}
        else
        {
            Debug.Log("Failed to submit level data");
        }
        www.Dispose();
    }
    #endregion

}
