// Stand-in for Unity's legacy networking (UnityEngine 4.x), in this one process: this peer is the only one
// running, and a copy owned by another peer is an object whose NetworkView the host marks as another's.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server }

	public enum RPCMode { All }

	public enum NetworkConnectionError { NoError }

	public struct NetworkViewID
	{
		internal int id;
		public static NetworkViewID unassigned { get { return new NetworkViewID(); } }
		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkViewID && this == (NetworkViewID)o; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "AllocatedID: " + id; }
	}

	public struct NetworkPlayer
	{
		public string ipAddress { get { return "127.0.0.1"; } }
		public string externalIP { get { return ipAddress; } }
		public int port { get { return Network.listenPort; } }
	}

	public static class Network
	{
		internal static int listenPort, lastViewId;
		public static NetworkPeerType peerType { get; internal set; }
		public static int maxConnections { get; internal set; }
		public static bool useProxy;
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			maxConnections = connections;
			Network.listenPort = listenPort;
			peerType = NetworkPeerType.Server;
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect(int timeout)
		{
			peerType = NetworkPeerType.Disconnected;
		}

		// The clone's views are new ones, owned by this peer.
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			return Object.Instantiate(prefab, position, rotation);
		}

		public static void Destroy(GameObject gameObject) { Object.Destroy(gameObject); }
	}

	public class NetworkView : Behaviour
	{
		[NonSerialized] internal NetworkViewID id = new NetworkViewID { id = ++Network.lastViewId };
		[NonSerialized] internal bool mine = true;

		public NetworkViewID viewID { get { return id; } }
		public bool isMine { get { return mine; } }

		// Calls the [RPC] method of that name on the scripts of this view's object.
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			bool found = false;
			foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToList())
				found |= mb.Call(name, args, m => m.IsDefined(typeof(RPC), false));
			if (!found)
				Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + gameObject.name + "'");
		}
	}
}
