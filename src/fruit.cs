/*
 * Drives one whole fruit from launch to removal. team holds its state: 0 untouched, 1 cut by a
 * weapon or flyKnife, 3 pinned by an arrow, 4 thrown by an explosion. OnTriggerEnter2D changes it
 * only from 0, so the first hit decides. FTrun, every 0.02 seconds in play, runs the handler for
 * the state, while Rotate wobbles the fruit on its own timer. Each hit path lowers
 * CF.createFruitTotal, raises SU.soCount and feeds SU.soCntSpe during a combo; the over state
 * destroys the fruit.
 */
using UnityEngine;
using BelnoRo;

public class fruit : MonoBehaviour {
    public GameObject fruitPrefab;
    public Sprite spriteFirst;
    public Sprite spriteSecond;
    public GameObject explosion;
    public Color color;
    //未切中时效果预设
    public GameObject unHitEffect;

    /// <summary>
    /// Start sets it to 0, so a value assigned before Start is lost; 2 has no handler in FTrun.
    /// </summary>
    public int team;
    public int isFly;
    public bool isLeft;//左右判断
    private bool isAdd;//旋转判断
    private float angle;
    private Vector3 screenPos3;
    private bool isHit;

    void Start()
    {
        isHit = false;
        isAdd = true;
        angle = 0f;
        team = 0;
        // World position of the screen's top-right corner; the code uses its negated x and y as
        // the left and bottom edges.
        screenPos3 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));

        InvokeRepeating("FTrun", 0.1f, 0.02f);
        InvokeRepeating("Rotate", 0.05f, 0.016f);
    }

    void FTrun()
    {
        if (GeG.currentGuiState == GeG.init_Play)
        {
            if (team == 0)
            {
                UnHit();
            }
            else if (team == 1)
            {
                AfterHit();
            }
            else if (team == 3)
            {
                ArrowHit();
            }
            else if (team == 4)
            {
                BombHit();
            }
        }

        if (GeG.currentGuiState == GeG.init_Over)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (team == 0)
        {
            if (col.tag == "weapon" || col.tag == "flyKnife")
            {
                team = 1;
            }
            else if (col.tag == "arrow")
            {
                team = 3;

                // The hinge ties the fruit to the arrow's body, so it is carried along; ArrowHit
                // clears connectedBody before destroying it.
                HingeJoint2D hinge = gameObject.AddComponent<HingeJoint2D>();
                hinge.connectedBody = col.rigidbody2D;
            }
            else if (col.tag == "explosion")
            {
                team = 4;

                // Pushes the fruit straight away from the explosion's centre with an impulse of 5.
                Vector3 v = transform.position - col.transform.position;
                v.Normalize();
                gameObject.rigidbody2D.AddForce(new Vector2(v.x, v.y) * 5f, ForceMode2D.Impulse);
            }
        }
    }
    /// <summary>
    /// Fruit Rotate
    /// </summary>
    void Rotate()
    {
        if (GeG.currentGuiState == GeG.init_Play)
        {
            if (isAdd)
            {
                // angle climbs 0.01 per call to 0.5 and back to -0.5; at one call per 0.016
                // seconds, one half swing takes about 0.8 seconds.
                if (angle < 0.5f)
                {
                    angle += 0.01f;
                }

                if (angle >= 0.5f)
                {
                    isAdd = false;
                }
            }
            else
            {
                if (angle > -0.5f)
                {
                    angle -= 0.01f;
                }

                if (angle <= -0.5f)
                {
                    isAdd = true;
                }
            }

            if (isLeft)
            {
                transform.Rotate(angle, angle, 8f);
            }
            else
            {
                transform.Rotate(angle, angle, -8f);
            }
        }
    }

   

    void UnHit()
    {
        //判断水果是否出屏幕
        if (gameObject.transform.position.x < -screenPos3.x && isFly != CF.leftSide)
        {
            // Beyond the left edge the fruit is pushed back right, unless isFly marks it as a
            // left-side fruit; the right edge mirrors this.
            gameObject.rigidbody2D.AddForce(Vector2.right * 0.5f, ForceMode2D.Impulse);
        }
        else if (gameObject.transform.position.x > screenPos3.x && isFly != CF.rightSide)
        {
            gameObject.rigidbody2D.AddForce(-Vector2.right * 0.5f, ForceMode2D.Impulse);
        }
        else if (gameObject.transform.position.y > screenPos3.y)
        {
            // Checked only when neither side push ran, so a fruit past a side and the top gets
            // just the side push.
            gameObject.rigidbody2D.AddForce(-Vector2.up * 0.1f, ForceMode2D.Impulse);
        }


        // Falling 2 units below the bottom counts as a miss: createFruitTotal and GeG.knivesLeft
        // are reduced.
        if (gameObject.transform.position.y < -screenPos3.y - 2f)
        {
            //扣分、销毁
            Camera.main.GetComponentInChildren<CF>().createFruitTotal -= 1;

            // Places the miss effect with its bottom on the screen's bottom edge and x clamped so
            // it stays fully on screen, e.g. a fruit past the right edge puts the effect half its
            // width inside.
            Vector3 pos = new Vector3(0f, 0f, -9f);
            Vector3 tmp = unHitEffect.GetComponent<SpriteRenderer>().bounds.size;

            if (transform.position.x >= screenPos3.x)
            {
                pos.x = screenPos3.x - tmp.x / 2f;
            }
            else if (transform.position.x <= -screenPos3.x)
            {
                pos.x = -screenPos3.x + tmp.x / 2f;
            }
            else
            {
                pos.x = transform.position.x;
            }

            pos.y = -screenPos3.y + tmp.y / 2f;
            GameObject myGameObject = (GameObject)Instantiate(unHitEffect, pos, Quaternion.identity);
            Destroy(myGameObject, 1f);

            // UnHitFruitNum counts every miss, while knivesLeft stops at 0.
            myPublic.UnHitFruitNum++;

            if (GeG.knivesLeft > 0)
            {
                GeG.knivesLeft--;
            }

            Destroy(gameObject);
        }
    }

    void AfterHit()
    {
        // Only the cut path counts PlayerTapScreen; the arrow and explosion paths skip it.
        myPublic.PlayerTapScreen++;
        SU.posSO = transform.position;

        Camera.main.GetComponent<CF>().createFruitTotal -= 1;
        SU.soCount++;

        if (SU.combos)
        {
            SU.soCntSpe++;
        }

        GameObject explosionPrefab = (GameObject)Instantiate(explosion, transform.position, Quaternion.identity);
        explosionPrefab.GetComponent<SpriteRenderer>().color = color;

        explosionPrefab.transform.eulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
        explosionPrefab.SetActive(true);
        Destroy(explosionPrefab, 1f);

        GameObject first = (GameObject)Instantiate(fruitPrefab, transform.position, Quaternion.identity); //instance
        first.transform.localScale = transform.localScale;

        SpriteRenderer firstSprite = first.GetComponent<SpriteRenderer>();

        firstSprite.sprite = spriteFirst;
        firstSprite.sortingLayerName = "fruit";

        // Cloning first after its sprite and sorting layer are set gives second the same layer,
        // then its own sprite.
        GameObject second = (GameObject)Instantiate(first, transform.position, Quaternion.identity);

        firstSprite.enabled = true; //display

        firstSprite = second.GetComponent<SpriteRenderer>();
        firstSprite.sprite = spriteSecond;
        firstSprite.enabled = true;

        // Both halves share speed s from 7 to 15: on the left-side path first flies at (s, s) and
        // second at (-s, y) with y from -7 to 20, and the other path swaps the halves.
        float tmpSpeed = Random.Range(7f, 15f); //Get factors to speed
        float tmpSpeedY = Random.Range(-7f, 20f);

        Vector2 tmpForce = new Vector2(tmpSpeed, tmpSpeed); //Force

        if (isFly == CF.leftSide)
        {
            second.GetComponent<fallScreen>().isLeft = true;
            first.GetComponent<fallScreen>().isLeft = false;
            first.rigidbody2D.velocity = tmpForce;
            tmpForce.x = -tmpForce.x;
            tmpForce.y = tmpSpeedY;
            second.rigidbody2D.velocity = tmpForce;
        }
        else
        {
            first.GetComponent<fallScreen>().isLeft = true;
            second.GetComponent<fallScreen>().isLeft = false;
            second.rigidbody2D.velocity = tmpForce;
            tmpForce.x = -tmpForce.x;
            tmpForce.y = tmpSpeedY;
            first.rigidbody2D.velocity = tmpForce;
        }

        // Sets the global 2D gravity to -20 on y, affecting every body in the scene from the first
        // cut on.
        tmpForce.x = 0f;
        tmpForce.y = -20f;
        Physics2D.gravity = tmpForce;

        Destroy(gameObject);
    }
    /// <summary>
    /// 箭效果
    /// </summary>
    void ArrowHit()
    {
        // The first call scores the hit and freezes the fruit on the arrow; later calls only wait
        // for it to leave the screen.
        if (isHit)
        {
            Rect tmpRect = new Rect(0f, 0f, Screen.width, Screen.height);

            if (!tmpRect.Contains(Camera.main.WorldToScreenPoint(transform.position)))
            {
                gameObject.GetComponent<HingeJoint2D>().connectedBody = null;
                Destroy(gameObject);
            }
        }
        else
        {
            SU.posSO = transform.position;

            Camera.main.GetComponent<CF>().createFruitTotal -= 1;
            if (SU.combos)
            {
                SU.soCntSpe++;
            }

            SU.soCount++;
            // Zero gravity leaves the pinned fruit moving with the arrow alone, and zeroing the x
            // and y angles clears the wobble tilt while keeping z.
            gameObject.rigidbody2D.gravityScale = 0f;

            Vector3 tmpPos = transform.eulerAngles;
            tmpPos.x = 0f;
            tmpPos.y = 0f;
            transform.eulerAngles = tmpPos;
            isHit = true;
        }
    }

    void BombHit()
    {
        if (isHit)
        {
            // After the hit the fruit spins 15 degrees per call, every 0.02 seconds, on top of
            // Rotate's 8.
            if (isLeft)//是否左右飞
            {
                transform.Rotate(0f, 0f, 15f);
            }
            else
            {
                transform.Rotate(0f, 0f, -15f);
            }

            Rect tmpRect = new Rect(0f, 0f, Screen.width, Screen.height);

            if (!tmpRect.Contains(Camera.main.WorldToScreenPoint(transform.position)))
            {
                Destroy(gameObject);
            }
        }
        else
        {
            SU.posSO = transform.position;

            Camera.main.GetComponent<CF>().createFruitTotal -= 1;
            if (SU.combos)
            {
                SU.soCntSpe++;
            }

            SU.soCount++;
            // Flipping isLeft reverses both this spin and Rotate's after the hit.
            isLeft = !isLeft;
            isHit = true;
        }
    }
}
