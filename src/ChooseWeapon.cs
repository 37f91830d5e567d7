/*
 * Clicking saves WeaponName under the ClassWeapon preference, then loads MultiplayerMenu.
 */
using UnityEngine;

public class ChooseWeapon : MonoBehaviour
{
    public string WeaponName;

    private void OnMouseDown()
    {
        PlayerPrefs.SetString( "ClassWeapon", WeaponName );
        Application.LoadLevel( "MultiplayerMenu" );
    }
}
