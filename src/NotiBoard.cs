/*
 * Shows modal notices with one, two or three buttons, short fading messages and a loading overlay,
 * all from one component that is kept across scene loads. A notice method reuses its board when
 * the board is hidden and clones it when the board is already showing, so notices can stack. The
 * chosen object is placed under this component, its texts are filled by position and its buttons
 * are rebound by name. Pressing a button runs the caller's action, then hides a reused board or
 * destroys a clone. Fading messages are kept in a static list so that each new message can fade
 * out the older ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


//NotiBoard is make Instance 
public class NotiBoard : MonoBehaviour
{
    /// <summary>
    /// One-button template: its first Text child takes the message and its second takes the button
    /// label.
    /// </summary>
    public GameObject boardNoti;
    /// <summary>
    /// Two-button template: its Text children, by position, hold the message, the cancel label and
    /// the ok label.
    /// </summary>
    public GameObject boardNoti2;
    /// <summary>
    /// Three-button template: its Text children, by position, hold the message, cancel, ok and
    /// later labels.
    /// </summary>
    public GameObject boardNoti3;
    public GameObject boardLoading;
    public GameObject prefabFadeText;
    /// <summary>
    /// Static, so it is shared by every NotiBoard and survives scene loads. It can hold hidden or
    /// destroyed objects until FadeText prunes them or RemoveFadeText drops them.
    /// </summary>
    private static List<GameObject> _fadeTextList  = new List<GameObject>();

    public static NotiBoard Instance = null;

    /// <summary>
    /// The first instance stores itself and is kept across scene loads. A later one runs
    /// Destroy(this), which removes only this component and leaves its GameObject in place.
    /// </summary>
    public void Awake()
    {
        if (Instance == null) //if Instance is NULL, --> set as this instance
        {
            Instance = this;
            //Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(this);
        }
        else //otherwise destroys this component, this enforces our singleton pattern meaning there will always be only one NotiBoard
            Destroy(this);
    }

    public void OpenNoti(string text, string okText, Action action = null)
    {
        GameObject notiObj = boardNoti;
        bool needDestroy = false;

        // When the board is already on screen, a clone is shown instead, so the visible notice
        // keeps its text and handlers. The clone is destroyed when it closes.
        if (boardNoti.activeSelf)
        {
            notiObj = Instantiate(boardNoti);
            needDestroy = true;
        }

        notiObj.transform.SetParent(transform, false);

        // Texts are assigned by position in the child hierarchy, so reordering the board's Text
        // children swaps the message and the button label.
        Text[] txtArr = notiObj.transform.GetComponentsInChildren<Text>();
        txtArr[0].text = text;
        txtArr[1].text = okText;

        Button[] buttonArr = notiObj.transform.GetComponentsInChildren<Button>();
        foreach (Button button in buttonArr)
        {
            // Clears handlers added by an earlier call, so a reused board never runs a previous
            // caller's action.
            button.onClick.RemoveAllListeners();

            if (button.name.Equals("ButtonOk"))
            {
                // Captures notiObj and needDestroy, so each press closes the object this call
                // opened. The action runs before that object is hidden or destroyed.
                void OnOk()
                {
                    if (action != null)
                    {
                        action();
                    }

                    if (needDestroy)
                    {
                        Destroy(notiObj);
                    }
                    else
                    {
                        notiObj.SetActive(false);
                    }
                }

                button.onClick.AddListener(OnOk);
            }
        }

        notiObj.SetActive(true);
    }

    /// <summary>
    /// Uses the translated "OK" text as the button label.
    /// </summary>
    public void OpenNoti(string text, Action action = null)
    {
        OpenNoti(text, Lean.Localization.LeanLocalization.GetTranslationText("OK"), action);
    }


    public void OpenNoti2(string text, Action okAction = null, Action cancelAction = null)
    {
        OpenNoti2(text, Lean.Localization.LeanLocalization.GetTranslationText("OK"), Lean.Localization.LeanLocalization.GetTranslationText("NO"), okAction, cancelAction);
    }

    public void OpenNoti2(string text, string okText, string cancelText, Action okAction = null, Action cancelAction = null)
    {
        GameObject notiObj = boardNoti2;
        bool needDestroy = false;

        if (boardNoti2.activeSelf)
        {
            notiObj = Instantiate(boardNoti2);
            needDestroy = true;
        }

        notiObj.transform.SetParent(transform, false);

        // In the child order the cancel label comes before the ok label, the reverse of the
        // parameter order.
        Text[] txtArr = notiObj.transform.GetComponentsInChildren<Text>();
        txtArr[0].text = text;
        txtArr[1].text = cancelText;
        txtArr[2].text = okText;

        Button[] buttonArr = notiObj.transform.GetComponentsInChildren<Button>();
        foreach (Button button in buttonArr)
        {
            button.onClick.RemoveAllListeners();

            if (button.name.Equals("ButtonYes"))
            {
                void OnYes()
                {
                    if (okAction != null)
                    {
                        okAction();
                    }

                    if(needDestroy)
                    {
                        Destroy(notiObj);
                    }
                    else
                    {
                        notiObj.SetActive(false);
                    }
                }

                button.onClick.AddListener(OnYes);
            }

            if (button.name.Equals("ButtonNo"))
            {
                void OnNo()
                {
                    if (cancelAction != null)
                    {
                        cancelAction();
                    }

                    if (needDestroy)
                    {
                        Destroy(notiObj);
                    }
                    else
                    {
                        notiObj.SetActive(false);
                    }
                }

                button.onClick.AddListener(OnNo);
            }
        }

        notiObj.SetActive(true);
    }

    public void OpenNoti3(string text, Action okAction = null, Action cancelAction = null, Action laterAction = null)
    {
        OpenNoti3(text, Lean.Localization.LeanLocalization.GetTranslationText("OK"), Lean.Localization.LeanLocalization.GetTranslationText("NO"), Lean.Localization.LeanLocalization.GetTranslationText("LATER"), okAction, cancelAction, laterAction);
    }

    /// <summary>
    /// Works like OpenNoti2, with a third button found by the name "ButtonLater". Each of the three
    /// handlers runs its own action and then closes the same object.
    /// </summary>
    public void OpenNoti3(string text, string okText, string cancelText, string laterText, Action okAction = null, Action cancelAction = null, Action laterAction = null)
    {
        GameObject notiObj = boardNoti3;
        bool needDestroy = false;

        if (boardNoti3.activeSelf)
        {
            notiObj = Instantiate(boardNoti3);
            needDestroy = true;
        }

        notiObj.transform.SetParent(transform, false);

        Text[] txtArr = notiObj.transform.GetComponentsInChildren<Text>();
        txtArr[0].text = text;
        txtArr[1].text = cancelText;
        txtArr[2].text = okText;
        txtArr[3].text = laterText;

        Button[] buttonArr = notiObj.transform.GetComponentsInChildren<Button>();
        foreach (Button button in buttonArr)
        {
            button.onClick.RemoveAllListeners();

            if (button.name.Equals("ButtonYes"))
            {
                void OnYes()
                {
                    if (okAction != null)
                    {
                        okAction();
                    }

                    if (needDestroy)
                    {
                        Destroy(notiObj);
                    }
                    else
                    {
                            notiObj.SetActive(false);
                    }
                }

                button.onClick.AddListener(OnYes);
            }

            if (button.name.Equals("ButtonNo"))
            {
                void OnNo()
                {
                    if (cancelAction != null)
                    {
                        cancelAction();
                    }

                    if (needDestroy)
                    {
                        Destroy(notiObj);
                    }
                    else
                    {
                        notiObj.SetActive(false);
                    }
                }

                button.onClick.AddListener(OnNo);
            }

            if (button.name.Equals("ButtonLater"))
            {
                void OnLater()
                {
                    if (laterAction != null)
                    {
                        laterAction();
                    }

                    if (needDestroy)
                    {
                        Destroy(notiObj);
                    }
                    else
                    {
                        notiObj.SetActive(false);
                    }
                }

                button.onClick.AddListener(OnLater);
            }
        }

        notiObj.SetActive(true);
    }

    /// <summary>
    /// Each message is a new copy of prefabFadeText placed last under the child named
    /// "ContainFadeText", so it draws above older messages. The loop then starts "fadeOut" on each
    /// older message that is still active.
    /// </summary>
    public void FadeText(string text)
    {
        GameObject txtObj = Instantiate(prefabFadeText);
        txtObj.GetComponent<Text>().text = text;
        txtObj.transform.SetParent(transform.Find("ContainFadeText"), false);
        txtObj.transform.SetAsLastSibling();

        // Hidden or destroyed entries are removed in place, and i is decremented so the item
        // shifted into slot i is still checked. For example, with [A, null, B], null is removed at
        // i = 1, i returns to 1, and B is checked next.
        for(int i = 0; i < _fadeTextList.Count; i++)
        {
            try
            {
                if(_fadeTextList[i] != null && _fadeTextList[i].activeSelf)
                {
                    _fadeTextList[i].GetComponent<Animator>().Play("fadeOut");
                }
                else
                {
                    _fadeTextList.Remove(_fadeTextList[i]);
                    i--;
                }
            }
            catch (Exception)
            {
                // Any exception while handling an entry, such as a missing Animator, drops that
                // entry in the same way.
                _fadeTextList.Remove(_fadeTextList[i]);
                i--;
            }
        }

        // Added after the loop, so the new message is not faded out by its own call.
        txtObj.SetActive(true);
        _fadeTextList.Add(txtObj);
    }

    /// <summary>
    /// Drops a message from the shared list; an object that is not in the list is ignored.
    /// </summary>
    public void RemoveFadeText(GameObject txtObj)
    {
        if(_fadeTextList.Contains(txtObj))
        {
            _fadeTextList.Remove(txtObj);
        }
    }

    /// <summary>
    /// The close button is rebound only when an action is given. Without one, the overlay opens
    /// with whatever runtime listeners the button already has.
    /// </summary>
    public void OpenLoading(Action close = null)
    {
        if (close != null)
        {
            Button btn = boardLoading.transform.GetComponentInChildren<Button>();

            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                close();
            });
        }

        boardLoading.SetActive(true);
    }

    /// <summary>
    /// Also clears the button's runtime listeners, so a later OpenLoading without an action leaves
    /// the button with none.
    /// </summary>
    public void CloseLoading()
    {
        boardLoading.SetActive(false);
        boardLoading.transform.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
    }
}
