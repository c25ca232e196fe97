/*
 * Posts each request dictionary as a UTF-8 JSON body and passes the parsed reply to the callback,
 * running the exchange as a coroutine on this object. The instance is found or created on first
 * use and kept across scene loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

// Sends a request ({Key: payload, ...}) as JSON to Types.SERVER_URL and hands the parsed reply to the callback.
public class Network : MonoBehaviour
{
	private static Network s_Instance = null;

	public static Network Instance
	{
		get
		{
			// A copy already in the scene is used first; a new "Network" object is made only when
			// none exists.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Network)) as Network;
			}
			if (s_Instance == null)
			{
				GameObject go = new GameObject("Network");
				s_Instance = go.AddComponent(typeof(Network)) as Network;
			}
			return s_Instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicatinQuit()
	{
		s_Instance = null;
	}

	public void requestServer(Dictionary<string, object> param, Action<Dictionary<string, object>> OnExecute)
	{
		StartCoroutine(SendRequest(param, OnExecute));
	}

	public void requestServer_(Dictionary<string, object> param, Action<Dictionary<string, object>> OnExecute)
	{
		requestServer(param, OnExecute);
	}

	IEnumerator SendRequest(Dictionary<string, object> param, Action<Dictionary<string, object>> OnExecute)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");

		// Passing body bytes makes WWW send a POST.
		WWW www = new WWW(Types.SERVER_URL, Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(param)), headers);
		yield return www;

		// On a transport error the callback is not invoked, so a caller waiting on it gets
		// nothing.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("requestServer : " + www.error);
			yield break;
		}

		// A reply that is not a JSON object becomes null and is still passed to the callback.
		Dictionary<string, object> jsonIn = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
		if (OnExecute != null)
		{
			OnExecute(jsonIn);
		}
	}
}
