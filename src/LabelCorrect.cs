/*
 * On Awake, adjusts the scale of an attached UILabel. Some mobile-layer settings raise its minimum
 * scale and turn off its effect. The X scale is then stretched by the screen's aspect ratio
 * relative to 1280 by 720, and the result is stored in startScaleX. Without a UILabel, nothing
 * changes.
 */
using UnityEngine;
using System.Xml.Serialization;

public class LabelCorrect : MonoBehaviour
{
    private UILabel label;
    public float startScaleX;

    private void Awake()
    {
        this.label = base.gameObject.GetComponent<UILabel>();
        if (this.label != null)
        {
            Vector3 localScale = base.transform.localScale;

            // The biggest setting is checked first and takes precedence. It raises any axis at or
            // below 0.35 up to 0.35, while the big setting uses 0.25 instead.
            if (SO_MobileLayer.checkLabelChangeBiggest())
            {
                if (localScale.x <= 0.35f)
                {
                    localScale = new Vector3(0.35f, localScale.y, localScale.z);
                }

                if (localScale.y <= 0.35f)
                {
                    localScale = new Vector3(localScale.x, 0.35f, localScale.z);
                }

                this.label.effectStyle = UILabel.Effect.None;
            }
            else
            {
                if (SO_MobileLayer.checkLableChangeBig())
                {
                    if (localScale.x <= 0.25f)
                    {
                        localScale = new Vector3(0.25f, localScale.y, localScale.z);
                    }

                    if (localScale.y <= 0.25f)
                    {
                        localScale = new Vector3(localScale.x, 0.25f, localScale.z);
                    }

                    this.label.effectStyle = UILabel.Effect.None;
                }
            }

            base.transform.localScale = localScale;
            
            // Example: 1920 by 1080 gives 1920 / 1.5 / 1280 = 1, so the scale is unchanged. 2340
            // by 1080 gives 1560 / 1280 = 1.21875, which widens the label.
            float scaleX = Screen.width / (Screen.height / 720f) / 1280f;

            base.transform.localScale = new Vector3(base.transform.localScale.x * scaleX, base.transform.localScale.y, base.transform.localScale.z);

            this.startScaleX = base.transform.localScale.x; 
        }
    }
}
