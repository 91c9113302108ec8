using UnityEngine;

// màn hình popup khi người chơi thua xu
public class PopupThemXu : MonoBehaviour
{
    public void XemVideo()
    {
        // Literal 0 converts to TypePromoteVideo.MakeMoney, the enum's first member.
        AdVideoManager.Instance.PlayAdVideo(0);
    }
}
