/*
 * Passes this element's GameObject to SelectAvatarManager when the avatar is chosen.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SelectAvatarElement : MonoBehaviour
{
	public void SelectAvatar()
	{
        SelectAvatarManager.Instance.SetAvatar(gameObject);
    }
}
