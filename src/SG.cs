using UnityEngine;
using BelnoRo;
using dravavex;

/// <summary>
/// Settings panel: volume slider and weapon selection arrows.
/// </summary>
public class SG : MonoBehaviour {
    public GameObject weaponSprite;
    public GameObject valume;

    public void OnVCe()
    {
        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
        float f = valume.GetComponent<UISlider>().value;
        gd.audioValue = f;
        // Changes the background music at once as well as the stored value for later sounds.
        gd.backAudioSource.volume = f;
    }

    public void OnLBn()
    {
        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
        // selectWeapon stays within 0 to maxWeapon-1; at either end the arrow does nothing.
        if (gd.selectWeapon > 0)
        {
            gd.selectWeapon--;

            if (weaponSprite)
            {
                UISprite tmpSprite = weaponSprite.GetComponent<UISprite>();
                if (tmpSprite)
                {
                    tmpSprite.spriteName = Gid.ib[gd.selectWeapon];
                }
            }

            UILabel tmpLable = transform.FindChild("Window/Weapon/ID").GetComponent<UILabel>();
            // Shown from 1, e.g. selectWeapon 0 with maxWeapon 3 reads "1/3".
            tmpLable.text = (gd.selectWeapon + 1).ToString() + '/' + gd.maxWeapon.ToString();
        }
    }

    public void OnRBn()
    {
        GD gd = GameObject.FindWithTag("GD").GetComponent<GD>();
        if (gd.selectWeapon < gd.maxWeapon - 1)
        {
            gd.selectWeapon++;

            if (weaponSprite)
            {
                UISprite tmpSprite = weaponSprite.GetComponent<UISprite>();
                if (tmpSprite)
                {
                    tmpSprite.spriteName = Gid.ib[gd.selectWeapon];
                }
            }

            UILabel tmpLable = transform.FindChild("Window/Weapon/ID").GetComponent<UILabel>();
            tmpLable.text = (gd.selectWeapon + 1).ToString() + '/' + gd.maxWeapon.ToString();
        }
    }
}
