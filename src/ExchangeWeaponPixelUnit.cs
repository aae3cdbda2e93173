/*
 * Turns off an enabled stretch on the attached sprite. When the atlas contains that sprite, it
 * sets the sprite to a fixed 150 by 66 size, whatever the height limit or scale. The two-argument
 * overload forwards with a scale of 1.
 */
using UnityEngine;

public class ExchangeWeaponPixelUnit : MonoBehaviour {

    public ExchangeWeaponPixelUnit() { 
    }

    public void change(UIAtlas atlas, float maxHeight)
    {
        this.change(atlas, maxHeight, 1f);
    }


	public void change(UIAtlas atlas,float maxHeight, float scale)
    {
        UIStretch stretch = gameObject.GetComponent<UIStretch>();
        if (stretch != null && stretch.enabled) stretch.enabled = false;
        UISprite sprite = gameObject.GetComponent<UISprite>();
        if (sprite != null)
        {
 
            UISpriteData data = atlas.GetSprite(sprite.spriteName);
            // A missing sprite is left as it is.
            if (data == null)
                return;


            float spriteHeight = data.height * scale;
            float spriteWidth = data.width * scale;
            sprite.width = 150;
            sprite.height = 66;            
        }
    }

	
}
