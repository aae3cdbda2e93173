/*
 * Resizes the attached sprite to fit a height limit and manages a tinted glow copy of it. The
 * glow's sprite name comes from one of two screen singletons, chosen by the loaded scene index.
 * The five-argument overload forwards with a scale of 1. The caller owns the glow through the ref
 * parameter: a call with null clones the sprite into it, and later calls reuse, resize, retint or
 * hide that same object.
 */
using UnityEngine;

public class ExchangePixelUnit : MonoBehaviour {
	
    public void change(UIAtlas atlas, float maxHeight, ref UISprite light, int awardIndex, GlobalDefineData.Prize_TYPE awardType)
    {
        this.change(atlas, maxHeight, 1f, ref light, awardIndex,awardType);
    }

    public void change(UIAtlas atlas,float maxHeight, float scale, ref UISprite light, int awardIndex,GlobalDefineData.Prize_TYPE awardType)
    {
        // The stretch is disabled first so it cannot override the width and height written below.
        UIStretch stretch = gameObject.GetComponent<UIStretch>();
        if (stretch != null && stretch.enabled) stretch.enabled = false;
        UISprite sprite = gameObject.GetComponent<UISprite>();
        if (sprite != null)
        {
            UISpriteData data = atlas.GetSprite(sprite.spriteName);

            // A missing sprite is printed and the resize and glow setup are skipped.
            if (data == null)
            {
                print("kong");
                return;
            }

            // Only this one sprite name gets 70% of the height limit.
            if (sprite.spriteName.Equals("qiandaojiangli-tili"))
                maxHeight *= 0.7f;

            float spriteHeight = data.height * scale;
            // Width is adjusted for the screen's aspect against a 1280x720 layout. For example, at
            // 2340x1080 the factor is 2340 / (1080/720) / 1280 = 1.21875, so an atlas width of 100
            // at scale 1 becomes about 121.9, while at 1920x1080 the factor is exactly 1.
            float spriteWidth = ((float)Screen.width / ((float)Screen.height / 720f)) / 1280f * ((float)data.width) * scale;
            // When the height reaches the limit, both sides shrink by the same ratio to keep the
            // aspect. For example, height 200, width 150 and limit 100 give height 100 and width
            // 75.
            if (spriteHeight >= maxHeight)
            {
                spriteWidth = (float)maxHeight / spriteHeight * spriteWidth;
                spriteHeight = maxHeight;
            }
            // The casts truncate, so 121.9 becomes 121.
            sprite.width = (int)spriteWidth;
            sprite.height = (int)spriteHeight;
            string lightString = string.Empty;

            // Scene index 1 reads the glow name from UI_Main; every other scene reads it from
            // UI_End.
            if (Application.loadedLevel == 1)
            {
                lightString = UI_Main.instance.getPrizeLightSpringName(awardIndex, awardType);
            }
            else
            {
                lightString = UI_End.instance.getAwardLightSpringName(awardIndex,awardType);
            }
            // An empty name means this prize has no glow, and an existing glow is hidden instead.
            if (!lightString.Equals(string.Empty))
            {
                if (light == null)
                {
                    // The copy is one depth lower so it draws behind the sprite. Its button,
                    // collider and ExchangePixelUnit are then removed so the glow neither takes
                    // clicks nor resizes itself.
                    light = GameObject.Instantiate(sprite) as UISprite;
                    light.depth--;
                    light.transform.parent = gameObject.transform.parent;
                    light.transform.localPosition = gameObject.transform.localPosition;
                    light.transform.localScale = gameObject.transform.localScale;
                    if (light.gameObject.GetComponent<UI_BaseButton>() != null)
                        Destroy(light.gameObject.GetComponent<UI_BaseButton>());
                    if (light.gameObject.GetComponent<BoxCollider>() != null)
                        Destroy(light.gameObject.GetComponent<BoxCollider>());
                    if (light.gameObject.GetComponent<UIButton>() != null)
                        Destroy(light.gameObject.GetComponent<UIButton>());
                    if (light.gameObject.GetComponent<ExchangePixelUnit>() != null)
                        Destroy(light.gameObject.GetComponent<ExchangePixelUnit>());
                }
				NGUITools.SetActive(light.gameObject, true);

                // The tint follows the item's colour. Any colour other than none, blue or green
                // gets purple, and every branch uses alpha 204/255, about 0.8.
                OneItemCvsReader.ItemProperty prop = OneItemCvsReader.instance.getItemProperty(awardIndex);

                if (prop.itemColor == OneItemCvsReader.COLOR.none)
                    light.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 204f / 255f);
                else if (prop.itemColor == OneItemCvsReader.COLOR.blue)
                    light.color = new Color(26f / 255f, 113f / 255f, 217f / 255f, 204f / 255f);
                else if (prop.itemColor == OneItemCvsReader.COLOR.green)
                    light.color = new Color(26f / 255f, 217f / 255f, 65f / 255f, 204f / 255f);
                else
                    light.color = new Color(199f / 255f, 41f / 255f, 211f / 255f, 204f / 255f);
                
                light.spriteName = lightString;
                // The glow is sized from the sprite's final size with a factor chosen by exact
                // scale and name. For example, width 100 at scale 1 with a plain name gives 135. A
                // scale other than exactly 1, 0.5 or 0.7 leaves the glow's size as it was, or as
                // cloned.
                if(scale == 1f)
                {
                    if (lightString.Contains("gangcai_0_g") || lightString.Contains("chilun_0_gy"))
                    {
                        light.width = (int)((float)sprite.width * 1.45f);
                        light.height = (int)((float)sprite.height * 1.45f);
                    }
                    else if (lightString.Contains("danyao_0_g"))
                    {
                        light.width = (int)((float)sprite.width * 1.33f);
                        light.height = (int)((float)sprite.height * 1.33f);
                    }
                    else
                    {
                        light.width = (int)((float)sprite.width * 1.35f);
                        light.height = (int)((float)sprite.height * 1.35f);
                    }
                }
                else if (scale == 0.5f)
                {
                    if (lightString.Contains("gangcai_0_g"))
                    {
                        light.width = (int)((float)sprite.width * 1.7f);
                        light.height = (int)((float)sprite.height * 1.7f);
                    }
                    else if (lightString.Contains("danyao_0_g"))
                    {
                        light.width = (int)((float)sprite.width * 1.57f);
                        light.height = (int)((float)sprite.height * 1.57f);
                    }
                    else
                    {
                        light.width = (int)((float)sprite.width * 1.6f);
                        light.height = (int)((float)sprite.height * 1.6f);
                    }
                }               
                else if (scale == 0.7f)
                {
                    if (lightString.Contains("gangcai_0_g"))
                    {
                        light.width = (int)((float)sprite.width * 1.55f);
                        light.height = (int)((float)sprite.height * 1.55f);
                    }
                    else if (lightString.Contains("danyao_0_g"))
                    {
                        light.width = (int)((float)sprite.width * 1.44f);
                        light.height = (int)((float)sprite.height * 1.44f);
                    }
                    else
                    {
                        light.width = (int)((float)sprite.width * 1.45f);
                        light.height = (int)((float)sprite.height * 1.45f);
                    }
                }
            }
            else
            {
                if (light != null)
				{
                    NGUITools.SetActive(light.gameObject, false); 
				}
            }
        }
    }
}
