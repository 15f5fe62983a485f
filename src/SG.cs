/*
 * Handles the settings window. OnVCe copies the slider value into gd.gameVolume and into the
 * playing source gd.ads, so the current music changes at once and sounds created later read the
 * new volume. OnLBn and OnRBn step gd.nowSwordIndex by one, then refresh the weapon sprite from
 * Gid.strW and the ID label.
 */
using UnityEngine;
using BelnoRo;
using dravavex;

public class SG : MonoBehaviour {
    public GameObject weaponSprite;
    public GameObject valume;

    public void OnVCe()
    {
        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
        float f = valume.GetComponent<UISlider>().value;
        gd.gameVolume = f;
        gd.ads.volume = f;
    }

    public void OnLBn()
    {
        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
        // nowSwordIndex stays within 0 to weaponKinds-1; at either end the arrow does nothing.
        if (gd.nowSwordIndex > 0)
        {
            gd.nowSwordIndex--;

            // The sprite is updated only when the object and its UISprite exist; the ID label
            // lookup has no such check.
            if (weaponSprite)
            {
                UISprite tmpSprite = weaponSprite.GetComponent<UISprite>();
                if (tmpSprite)
                {
                    tmpSprite.spriteName = Gid.strW[gd.nowSwordIndex];
                }
            }

            UILabel tmpLabel = transform.FindChild("Window/Weapon/ID").GetComponent<UILabel>();
            // Shown from 1, e.g. nowSwordIndex 0 with weaponKinds 3 reads "1/3".
            tmpLabel.text = (gd.nowSwordIndex + 1).ToString() + '/' + gd.weaponKinds.ToString();
        }
    }

    public void OnRBn()
    {
        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
        // Upper bound: with weaponKinds 3 the index stops at 2.
        if (gd.nowSwordIndex < gd.weaponKinds - 1)
        {
            gd.nowSwordIndex++;

            if (weaponSprite)
            {
                UISprite tmpSprite = weaponSprite.GetComponent<UISprite>();
                if (tmpSprite)
                {
                    tmpSprite.spriteName = Gid.strW[gd.nowSwordIndex];
                }
            }

            UILabel tmpLabel = transform.FindChild("Window/Weapon/ID").GetComponent<UILabel>();
            tmpLabel.text = (gd.nowSwordIndex + 1).ToString() + '/' + gd.weaponKinds.ToString();
        }
    }
}
