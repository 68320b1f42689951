/*
 * Applies the chosen skin to the snake every frame: the head gets the skin's head sprite, and body
 * parts alternate between two sprites. Skins with index 7 or higher hide the head sprite and move
 * a spawned hand object onto the head instead. Only the head keeps its collider enabled.
 */
using UnityEngine;

public class SnakeHeadSprite : Reference
{
    public Sprite[] _SnakeHeadSprite;
    public Sprite[] _SnakeBodySpriteOne;
    public Sprite[] _SnakeBodySpriteTwo;
    public GameObject[] GameAnimHand;
    private GameObject Hand;
    private int SnakeIdex;
    private SnakeMovement Sm;

    void Start()
    {
        Sm = GetComponent<SnakeMovement>();
        Skin skin = new Skin();
        SnakeIdex = skin.LoadInUseID();
        if (SnakeIdex >= 7)
        {
            // Hand skins index GameAnimHand from zero, so skin 8 uses element 1.
            Hand = Instantiate(GameAnimHand[SnakeIdex - 7]);
        }
    }

    void Update()
    {
        if (Sm.BodyParts.Count > 0)
        {
            if (SnakeIdex >= 7)
            {
                Sm.BodyParts[0].GetComponent<SpriteRenderer>().enabled = false;
                Hand.SetActive(true);
                Hand.transform.position = Sm.BodyParts[0].transform.position;
                Hand.transform.localScale = Sm.BodyParts[0].transform.localScale;
                Hand.transform.rotation = Sm.BodyParts[0].transform.rotation;
            }
            else
            {
                Sm.BodyParts[0].GetComponent<SpriteRenderer>().sprite = _SnakeHeadSprite[SnakeIdex];
            }
            Sm.BodyParts[0].GetComponent<CircleCollider2D>().enabled = true;
            for (int i = 0; i < Sm.BodyParts.Count; i++)
            {
                // Odd positions use the first body sprite and even positions after the head use
                // the second: parts 1 and 3 get One, and parts 2 and 4 get Two.
                if (i % 2 != 0 && i != 0)
                {
                    Sm.BodyParts[i].GetComponent<SpriteRenderer>().sprite = _SnakeBodySpriteOne[SnakeIdex];
                }
                else if (i % 2 == 0 && i != 0)
                {
                    Sm.BodyParts[i].GetComponent<SpriteRenderer>().sprite = _SnakeBodySpriteTwo[SnakeIdex];
                }
                if (i != 0)
                {
                    Sm.BodyParts[i].GetComponent<CircleCollider2D>().enabled = false;
                }
            }
        }
        if (Sm.BodyParts.Count <= 1 && SnakeIdex >= 7)
        {
            Hand.SetActive(false);
        }
    }
}
