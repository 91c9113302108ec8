using UnityEngine;

// màn hình popup khi người chơi thua xu
public class PopupThemXu : MonoBehaviour
{
    public void XemVideo()
    {
        AdVideoManager.Instance.PlayAdVideo(TypePromoteVideo.MakeMoney);
    }
}
