/*
 * Static entry point for the tooltip: Awake stores the instance, and Show and Hide act on its
 * Tooltip, so one instance must have woken before either is called.
 */
using UnityEngine;

public class TooltipSystem : MonoBehaviour
{
    private static TooltipSystem current;

    public Tooltip tooltip;

    public void Awake()
    {
        current = this;
        
    }

    public static void Show(string content, string header="")
    {
        // Text is set before the panel is activated, so its first visible frame already has the
        // new content.
        current.tooltip.SetText(content, header);
        current.tooltip.gameObject.SetActive(true);
    }

    public static void Hide()
    {
        current.tooltip.gameObject.SetActive(false);
    }


}
