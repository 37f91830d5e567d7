using UnityEngine;

public class ConnectionGUI : MonoBehaviour {

	private bool dedicatedServer;
	private string remoteIP = "127.0.0.1";
	private int remotePort = 25000;
	private int listenPort = 25000;
	private bool useNAT = true;
	
	// Use this for initialization
	void Start () {
		// Keeps networking running while the window is unfocused.
		Application.runInBackground = true;
		dedicatedServer = PlayerPrefs.GetInt("DedicatedServer") == 1;
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so server start is retried until the peer type leaves Disconnected.
		if (Network.peerType == NetworkPeerType.Disconnected) {
			useNAT = true;
			Network.useProxy = false;
			
			// An empty name falls back to "Player".
			if(PlayerPrefs.GetString("PlayerName") == string.Empty) {
				PlayerPrefs.SetString("PlayerName", "Player");
			}
			
			string gameName = PlayerPrefs.GetString("PlayerName") + "'s game";
			
            // Start a server
            NetworkConnectionError error = Network.InitializeServer(dedicatedServer ? 16 : 15, listenPort, useNAT);

			// The host's own scene objects get the load event here. Clients get it in
			// OnConnectedToServer.
			if(!dedicatedServer && error == NetworkConnectionError.NoError) {
				// Call the level loading event for players in the level when the server is created
				GameObject[] _objects = (GameObject[])FindObjectsOfType(typeof(GameObject));
				foreach (GameObject o in _objects) {
					o.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
				}
			}
		}		
	}

	void OnGUI() {	

		// A font named Commodore must exist under Resources.
		GUI.skin.font = (Font)Resources.Load("Commodore");
			
		if (Network.peerType == NetworkPeerType.Server) {
			string hostip = Network.player.externalIP;
			string port = Network.player.port.ToString();
			GUI.Label(new Rect(10, 10, 400, 30), "Hosting on " + hostip + ":" + port);
		}
	}
	
	void OnConnectedToServer() {
		// Call the level loading event for players in the level when they connect
		GameObject[] _objects = (GameObject[])FindObjectsOfType(typeof(GameObject));
		// Objects without a receiver are skipped rather than raising an error.
		foreach (GameObject o in _objects) {
			o.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
		}	
	}
}
