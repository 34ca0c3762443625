/*
 * On-screen thumbstick. A pointer press on this element starts tracking that pointer. Each frame
 * its screen position is converted into the parent image's local space, clamped to the parent's
 * radius and drawn as the thumb image. It is also sent to ScreenInput as a -1..1 vector for the
 * left or right stick. Releasing recentres the thumb and sends zero.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Thumbpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image parent;
    public Image thumbImage;
    public bool isRightThumb;
    bool touching;
    int thumbId = -1;

    float radius;

    private void Start()
    {
        // Half the parent's width; the stick is treated as a circle of this radius.
        radius = parent.rectTransform.sizeDelta.x / 2;
    }

    void Update()
    {
        if (touching)
        {
            Vector2 pos = Vector2.zero;
            // Touch pointers carry the finger id, while Unity's mouse pointers have negative ids
            // and take the mouse branch.
            if (thumbId >= 0)
            {
                Touch[] touches = Input.touches;
                foreach (Touch touch in touches)
                {
                    if (touch.fingerId == thumbId)
                    {
                        pos = touch.position;
                        break;
                    }
                }
            }
            else if (Application.isMobilePlatform == false)
            {
                pos = Input.mousePosition;
            }

            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                   parent.rectTransform,
                   pos,
                   null,
                   out pos);

            //Do position transform on the display thumb stick
            if (pos.magnitude > radius)
            {
                // With a 200-wide parent the radius is 100, so a finger 150 to the right becomes
                // (100, 0) and the axis (1, 0).
                pos = pos.normalized * radius;
            }

            thumbImage.rectTransform.anchoredPosition = pos;

            if (isRightThumb)
            {
                ScreenInput.SetRightThumbAxis(pos / radius);
            }
            else
            {
                ScreenInput.SetLeftThumbAxis(pos / radius);
            }
        }
        else
        {
            thumbImage.rectTransform.anchoredPosition = Vector2.zero;
            if (isRightThumb)
            {
                ScreenInput.SetRightThumbAxis(Vector2.zero);
            }
            else
            {
                ScreenInput.SetLeftThumbAxis(Vector2.zero);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        touching = true;
        thumbId = eventData.pointerId;
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        touching = false;
        thumbId = -1;
    }
}
