/*
 * Resizes an Image each frame so its sprite, keeping its aspect ratio, covers the whole screen.
 * Start caches the transform and ratio that Update needs.
 */
using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]
public class BackgroundScaler : MonoBehaviour
{
    private Image backgroundImage;
    private RectTransform rt;
    private float ratio;
   
    // Start is called before the first frame update
    void Start()
    {
        backgroundImage = GetComponent<Image>();
        rt = backgroundImage.rectTransform;
        ratio = backgroundImage.sprite.bounds.size.x / backgroundImage.sprite.bounds.size.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (!rt) return;
        // Example with ratio 2 on 1920x1080: 2160 ≥ 1920, so the size becomes 2160x1080 and the
        // image overflows the width.
        if(Screen.height * ratio >= Screen.width)
        {
            rt.sizeDelta = new Vector2(Screen.height * ratio, Screen.height);
        }
        else
        {
            rt.sizeDelta = new Vector2(Screen.width, Screen.width / ratio);
        }
        
    }
}
