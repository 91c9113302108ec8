/*
 * Every frame, this RectTransform takes its first child's sizeDelta plus 50 units of width, with
 * the height delta unchanged.
 */
using UnityEngine;

public class TextContainer : MonoBehaviour {

    RectTransform m_rect;

    RectTransform childRect;

    void Start () {

        childRect = transform.GetChild(0).GetComponent<RectTransform>();

        m_rect = GetComponent<RectTransform>();

    }

    void Update()
    {
        m_rect.sizeDelta = childRect.sizeDelta + new Vector2(50, 0);
    }
}
