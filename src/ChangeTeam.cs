/*
 * Clicking finds this client's own player, broadcasts an RPC that flips its team between Red and
 * Blue (any non-Red team becomes Red), updates the Team label, respawns the player and hides the
 * multiplayer menu.
 */
using UnityEngine;

public class ChangeTeam : MonoBehaviour
{
    private void Start()
    {
    }

    private void OnMouseDown()
    {
        var player = FindPlayer();
        var classManager = player.GetComponent<ClassManager>();

        player.networkView.RPC( "SetTeam", RPCMode.All, player.networkView.viewID, (int)(classManager.Team == Team.Red ? Team.Blue : Team.Red) );
        GameObject.Find( "Team" ).GetComponent<GUIText>().text = classManager.Team.ToString();

        player.GetComponent<HealthController>().Spawn();
        GameObject.Find( "MPMenu" ).SetActive( false );
    }

    /// <summary>
    /// Returns the first Player-tagged object whose network view is owned by this client, or null
    /// if none is.
    /// </summary>
    private GameObject FindPlayer()
    {
        var players = GameObject.FindGameObjectsWithTag( "Player" );

        foreach ( var p in players )
        {
            var netView = p.GetComponent<NetworkView>();
            if ( netView.isMine )
            {
                return p;
            }
        }

        return null;
    }
}
