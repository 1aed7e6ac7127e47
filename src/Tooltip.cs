/*
 * Shows a tooltip panel at the mouse and sizes it to its text. SetText fills the header and body.
 * Update also runs in edit mode: in the editor it re-checks the width rule, then sets a pivot that
 * keeps the panel away from the nearest screen edge and moves the panel to the cursor.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Tooltip : MonoBehaviour
{
    public TextMeshProUGUI headerField;
    public TextMeshProUGUI contentField;
    public LayoutElement layoutElement;
    public int characterWrapLimit;
    public RectTransform RectTransform;

    private void Awake()
    {
        RectTransform = GetComponent<RectTransform>();
    }

    public void SetText (string content, string header = "")
    {
        if(string.IsNullOrEmpty(header))
        {
            headerField.gameObject.SetActive(false);
            headerField.text = header;
        }else
        {
            headerField.gameObject.SetActive(true);
            headerField.text = header;
        }
        contentField.text = content;

        // The layout element is enabled only when the wider of the two texts reaches its preferred
        // width. Long text then wraps at that width, while short text lets the panel shrink to
        // fit.
        layoutElement.enabled = (Mathf.Max(headerField.preferredWidth, contentField.preferredWidth) >= layoutElement.preferredWidth);
    }

    private void Update()
    {
        if(Application.isEditor)
        {
            layoutElement.enabled = (Mathf.Max(headerField.preferredWidth, contentField.preferredWidth) >= layoutElement.preferredWidth);

        }

        Vector2 position = Input.mousePosition;

        float pivotX = position.x / Screen.width;
        float pivotY = position.y / Screen.height;

        // The two diagonals split the screen into left, bottom, right and top triangles, and the
        // first matching branch wins on a tie. For example, cursor (100, 540) on 1920x1080 gives
        // 0.05 and 0.5, which is the left case, so pivot x of -0.15 draws the panel just right of
        // the cursor.
        if(pivotX <= pivotY && pivotX <= 1-pivotY)
        {
            RectTransform.pivot = new Vector2(-0.15f, pivotY);
        }else if(pivotX >= pivotY && pivotX <= 1-pivotY)
        {
            RectTransform.pivot = new Vector2(pivotX, -0.1f);
        }else if (pivotX >= pivotY && pivotX >= 1-pivotY)
        {
            RectTransform.pivot = new Vector2(1.1f, pivotY);
        }else if(pivotX <= pivotY && pivotX >= 1-pivotY)
        {
            RectTransform.pivot = new Vector2(pivotX, 1.3f);
        }
        
        

        transform.position = position;
    }

}
