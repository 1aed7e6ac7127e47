/*
 * Shows this object's header and content through TooltipSystem while the pointer is over it, and
 * hides the tooltip when the pointer leaves; an EventSystem must deliver the pointer events.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class TooltipTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string header;
    [Multiline()]
    public string content;
    public void OnPointerEnter(PointerEventData eventData)
    {
       
            TooltipSystem.Show(content, header);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
            TooltipSystem.Hide();
    }
}
