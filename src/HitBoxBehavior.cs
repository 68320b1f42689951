/*
 * Handles the hits of one snake segment and looks up the shared SnakeMovement among its parents.
 * When the segment that is BodyParts[0] hits a Box, SimpleBox, Prop or AdvertisingBrick, it plays
 * sound and particles at the contact point and moves the count label to the next segment. It then
 * lowers the block's life, takes the head out of the list and destroys its object shortly after;
 * in invincible mode a part is added back. Other segments touching a SimpleBox stop colliding with
 * it and freeze it, and food touched by the head grows the snake and raises the score.
 */
using UnityEngine;

public class HitBoxBehavior : Reference
{
    /// <summary>
    /// This is cached in Start. BodyParts is read as an ordered list whose index 0 is the head.
    /// </summary>
    private SnakeMovement SM;
    void Start()
    {
        // GetComponentInParent checks this object first and then its ancestors.
        SM = transform.GetComponentInParent<SnakeMovement>();
    }
    void OnCollisionEnter2D(Collision2D collision)//碰撞器
    {
        // This guard keeps BodyParts[0] from being read on an empty list.
        if (SM.BodyParts.Count <= 0)
        {
            return;
        }

        // The branch runs only when this object is the current head.
        if (collision.transform.tag == BOX && transform == SM.BodyParts[0])//碰触到宝箱
        {
            MyDelegate.AudioStart(BOX);
            // The label moves to BodyParts[1], which becomes the head once index 0 is removed, and
            // is offset upward by TextTimeY. With a single part left, the label is detached
            // instead.
            if ((SM.BodyParts.Count > 1) && (SM.BodyParts[1] != null))
            {
                SM.PartsAmountTextMesh.transform.parent = SM.BodyParts[1];
                SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, SM.TextTimeY, 0f);
            }
            else if (SM.BodyParts.Count == 1)
            {
                SM.PartsAmountTextMesh.transform.parent = null;
            }
            // Stopping the effect before moving it makes Play restart it at the new contact point.
            SM.SnakeParticleStrike.Stop();
            SM.SnakeParticleStrike.gameObject.transform.position = collision.contacts[0].point;
            SM.SnakeParticleStrike.Play();
            Destroy(gameObject, 0.024f);
            // The block's own script owns its remaining life and the text that shows it.
            collision.transform.GetComponent<AutoDestroy>().life -= 1;
            collision.transform.GetComponent<AutoDestroy>().UpdateText();
            SM.BodyParts.Remove(SM.BodyParts[0]);
            if (ScriptStaticClass.IsInvincible)
            {
                // In invincible mode a part is added after the head is lost, so hits do not
                // shorten the snake.
                SM.AddBodyPart();
            }
        }
        else if (collision.transform.tag == SIMPLEBOX && transform == SM.BodyParts[0])//简单方块
        {
            // This branch gives the same result as the Box branch; only the order of particles and
            // label handling differs.
            MyDelegate.AudioStart(BOX);
            SM.SnakeParticleStrike.Stop();
            SM.SnakeParticleStrike.gameObject.transform.position = collision.contacts[0].point;
            SM.SnakeParticleStrike.Play();
            if ((SM.BodyParts.Count > 1) && (SM.BodyParts[1] != null))
            {
                SM.PartsAmountTextMesh.transform.parent = SM.BodyParts[1];
                SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, SM.TextTimeY, 0f);
            }
            else if (SM.BodyParts.Count == 1)
            {
                SM.PartsAmountTextMesh.transform.parent = null;
            }
            Destroy(gameObject, 0.024f);
            collision.transform.GetComponent<AutoDestroy>().life -= 1;
            collision.transform.GetComponent<AutoDestroy>().UpdateText();
            SM.BodyParts.Remove(SM.BodyParts[0]);
            if (ScriptStaticClass.IsInvincible)
            {
                SM.AddBodyPart();
            }
        }
        else if (collision.transform.tag == SIMPLEBOX && transform != SM.BodyParts[0])//简单方块碰撞器脑袋身体默认方块
        {
            // Physics ignores this pair from now on, so body segments pass through the block, and
            // the block is flagged dontMove.
            Physics2D.IgnoreCollision(transform.GetComponent<Collider2D>(), collision.transform.GetComponent<Collider2D>());
            collision.transform.GetComponent<AutoDestroy>().dontMove = true;
        }
        else if (collision.transform.tag == PROP && transform == SM.BodyParts[0])//道具
        {
            MyDelegate.AudioStart(BOX);
            SM.SnakeParticleStrike.Stop();
            SM.SnakeParticleStrike.gameObject.transform.position = collision.contacts[0].point;
            SM.SnakeParticleStrike.Play();
            if ((SM.BodyParts.Count > 1) && (SM.BodyParts[1] != null))
            {
                SM.PartsAmountTextMesh.transform.parent = SM.BodyParts[1];
                SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, SM.TextTimeY, 0f);
            }
            else if (SM.BodyParts.Count == 1)
            {
                SM.PartsAmountTextMesh.transform.parent = null;
            }
            Destroy(gameObject, 0.024f);
            // Props keep their life in PropController; when it reaches 0, PropController.Update
            // handles the equipment effect.
            collision.transform.GetComponent<PropController>().life--;
            collision.transform.GetComponent<PropController>().UpdateText();
            SM.BodyParts.Remove(SM.BodyParts[0]);
            if (ScriptStaticClass.IsInvincible)
            {
                SM.AddBodyPart();
            }
        }
        else if (collision.transform.tag == AdvertisingBrick && transform == SM.BodyParts[0])//广告砖块
        {
            MyDelegate.AudioStart(BOX);
            SM.SnakeParticleStrike.Stop();
            SM.SnakeParticleStrike.gameObject.transform.position = collision.contacts[0].point;
            SM.SnakeParticleStrike.Play();
            if ((SM.BodyParts.Count > 1) && (SM.BodyParts[1] != null))
            {
                SM.PartsAmountTextMesh.transform.parent = SM.BodyParts[1];
                SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, SM.TextTimeY, 0f);
            }
            else if (SM.BodyParts.Count == 1)
            {
                SM.PartsAmountTextMesh.transform.parent = null;
            }
            Destroy(gameObject, 0.024f);
            // AdvertisingBrick names its counter Life, with a capital letter.
            collision.transform.GetComponent<AdvertisingBrick>().Life--;
            collision.transform.GetComponent<AdvertisingBrick>().UpdateText();
            SM.BodyParts.Remove(SM.BodyParts[0]);
            if (ScriptStaticClass.IsInvincible)
            {
                SM.AddBodyPart();
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)//触发器
    {
        if (SM.BodyParts.Count <= 0)
        {
            return;
        }
        if ((collision.transform.tag == FOOD) && (transform == SM.BodyParts[0]))
        {
            // Each unit of foodAmount adds one part and one point, e.g. foodAmount 3 adds 3 parts
            // and SCORE +3.
            for (int i = 0; i < collision.transform.GetComponent<FoodBehavior>().foodAmount; i++)
            {
                SM.AddBodyPart();
                ScriptStaticClass.SCORE += 1;
            }
            MyDelegate.AudioStart(FOOD);
            Destroy(collision.transform.gameObject);
        }
    }
}
