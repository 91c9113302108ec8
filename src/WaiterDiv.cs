/*
 * Runs a dealing minigame in which the player swipes from the deck toward the seat whose turn it
 * is. Each swipe within 30 degrees of that seat's direction deals one card, twelve in all across
 * four seats. OnEnable resets the round and picks random opponents. Update reads each drag and,
 * after the twelfth card, adds DealerSalary to the saved playerXu once. waitToNoti then offers a
 * replay, which reruns OnEnable, or an exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Config;
using Manager;
using CodeStage.AntiCheat.ObscuredTypes;
using Lean.Localization;

public class WaiterDiv : MonoBehaviour
{
    public GameObject backMiddle;
    public GameObject[] players;
    public GameObject[] backCards;
    public GameObject card;
    public Button homeButton;
    public Animation handAnimation;
    public Text numberCardLeft;
    public PlayerAvatars playerAvatar;

    private ThongSoVanBai _thongSoVanBai;

    bool swipeFromDeck = false;
    int count = 0;
    int numTurn = 0;
    int turn = 0;
    /// <summary>
    /// The expected swipe direction for each seat, indexed by turn; only the angle to it matters,
    /// so the vectors need not be unit length.
    /// </summary>
    Vector2[] seatDirections = new Vector2[4];
    /// <summary>
    /// Slots 0 to 3 keep the first four dealt cards; slot 4 is reused for every later card, and
    /// each such card destroys itself after its move.
    /// </summary>
    GameObject[] dealtCards = new GameObject[5];
    /// <summary>
    /// Starts at 180 so that a zero-length swipe, which leaves angle unchanged, can never count as
    /// a deal.
    /// </summary>
    float angle = 180;
    Vector2 pos1 = Vector2.zero,
            pos2 = Vector2.zero,
            deltaPos = Vector2.zero;

    Parameters _parameter = new Parameters();

    bool handComplete = true;

    public void OnEnable() {
        _thongSoVanBai = new ThongSoVanBai(4);
        NotiBoard.Instance.FadeText(LeanLocalization.GetTranslationText("DEALER_GUIDE") + " " + _parameter.DealerSalary.ToString("N0", Const.CultureXu) + " Chip");
        seatDirections[0] = new Vector2(-1, -1);
        seatDirections[1] = new Vector2(1, 0);
        seatDirections[2] = new Vector2(0, 1);
        seatDirections[3] = new Vector2(-1, 0);
        swipeFromDeck = false;
        // Must run before count is reset to zero, because destroyCard only walks the slots below
        // count.
        destroyCard();
        count = 0;
        turn = 0;
        numTurn = 0;
        angle = 180;
        pos1 = Vector2.zero;
        pos2 = Vector2.zero;
        deltaPos = Vector2.zero;
        backMiddle.SetActive(true);
        numberCardLeft.text = "12";
        InitPlayers();
        handAnimation.gameObject.SetActive(true);
        handAnimation.clip = handAnimation.GetClip("hand_div0");
        handAnimation.clip.legacy = true;
        handAnimation.wrapMode = WrapMode.Loop;
        handAnimation.Play();
    }

    private void InitPlayers()
    {
        List<ThongTinNguoiChoi> nguoiChois = new List<ThongTinNguoiChoi>();
        nguoiChois.AddRange(Util.RandomNguoiChoi(_thongSoVanBai));
        playerAvatar.SetupPlayerAvatar(nguoiChois);
    }

    void Update () {
        
        //Done Proccess
        if (numTurn == 12) {
            ObscuredPrefs.SetLong("playerXu", ObscuredPrefs.GetLong("playerXu") + (long)_parameter.DealerSalary);
            ObscuredPrefs.Save();
            GameEvents.ChangePlayerInfo.Raise();

            StartCoroutine(waitToNoti());
            backMiddle.SetActive(false);
            handAnimation.gameObject.SetActive(false);
            numTurn = 13;
            return;
        }
        // Once all twelve are dealt, swipes wait for the prompt's answer.
        if (numTurn > 12) return;

        if (Input.GetMouseButtonDown(0)) {
            pos1 = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            PointerEventData pointerData = new PointerEventData(EventSystem.current);
            pointerData.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerData, results);
            foreach (RaycastResult result in results) {
                // A drag counts only if it starts on the deck image.
                if (result.gameObject == backMiddle) {
                    swipeFromDeck = true;
                    break;
                }
            }
        }

        if (Input.GetMouseButtonUp(0)) {
            pos2 = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            if (swipeFromDeck) {
                deltaPos = new Vector2(pos2.x - pos1.x, pos2.y - pos1.y);
                if (deltaPos != Vector2.zero) {
                    // Vector2.Angle is unsigned, from 0 to 180, so the test below means within 30
                    // degrees either side. Example: turn 1 faces (1, 0), and a drag of (100, 40)
                    // gives about 21.8 degrees, so it deals.
                    angle = Vector2.Angle (seatDirections[turn], deltaPos);
                }

                if (angle > -30 && angle < 30) {
                    //Phat bai
                    dealtCards[count] = Instantiate(card.gameObject, handAnimation.transform.parent, true);
                    dealtCards[count].transform.SetAsLastSibling();
                    dealtCards[count].SetActive(true);

                    iTween.MoveTo (dealtCards[count], backCards[turn].transform.position, Const.ThoiGianPhatBai);
                    Singleton<Audio>.Instance.PlaySoundDiv();
                    // Example: the fifth card finds count at 4, so it goes into slot 4 and is
                    // destroyed 0.2 s after its move ends; count stays at 4.
                    if (count >= 4) {
                        Destroy(dealtCards[count], Const.ThoiGianPhatBai + 0.2f);
                    } else {
                        count++;
                    }
                    handComplete = true;
                    numTurn++;
                    numberCardLeft.text = (12 - numTurn).ToString();
                    // Returning here leaves turn and the hand animation as they are; the next
                    // frame takes the twelve-card branch.
                    if (numTurn >= 12) {
                        return;
                    }
                    // Turns cycle through 0, 1, 2 and 3, so twelve deals give each seat three
                    // cards.
                    turn = (++turn)%4;

                    handAnimation.transform.SetAsLastSibling();
                    handAnimation.clip = handAnimation.GetClip("hand_div" + turn);
                    handAnimation.Play();
                    angle = 180;
                }
            }
            swipeFromDeck = false;			
		}
	}

    public void OnCompleteHand() {
        handComplete = true;
    }

    /// <summary>
    /// Waits one second, then shows the reward with a replay prompt, and resets the table at once,
    /// before any answer is given.
    /// </summary>
    IEnumerator waitToNoti() {
        yield return new WaitForSeconds(1);
        NotiBoard.Instance.OpenNoti2(LeanLocalization.GetTranslationText("REWARED") + ": " + _parameter.DealerSalary + " Chip\n" +
            LeanLocalization.GetTranslationText("AGAIN") + "?",
            LeanLocalization.GetTranslationText("YES"), LeanLocalization.GetTranslationText("NO"),
            () =>
            {
                Singleton<Audio>.Instance.PlaySoundClick();
                OnEnable();
            }, () =>
            {
                Singleton<Audio>.Instance.PlaySoundClick();
                ExitWaiterDiv();
            });

        Singleton<Manager.Audio>.Instance.PlayAudio("Join2");
        ResetDiv();
    }

    void ResetDiv() {
        destroyCard();
        numberCardLeft.text = "12";
        backMiddle.SetActive(true);
    }
    
    public void ExitWaiterDiv()
    {
        ResetDiv();
        homeButton.onClick.Invoke();
        gameObject.transform.parent.gameObject.SetActive(false);
    }
    
    //huy card sau khi chia vao bai
    public void destroyCard() {
        // Only the slots below count are destroyed here; the card in slot 4 has its own delayed
        // Destroy.
        for (int i = 0; i < count; i++) {
            if (dealtCards[i] != null)
                Destroy(dealtCards[i]);
        }
    }
}
