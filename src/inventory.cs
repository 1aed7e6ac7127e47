/*
 * Turns the item counts in itemListCount into the stat bonuses that bullets, homing bullets and
 * bombs read. Every frame each stat is recalculated from scratch from the counts at indices 0
 * through 9, so the array needs at least ten entries.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class inventory : MonoBehaviour
{
    public bool[] isFull;
    public GameObject[] slots;
    public int[] itemListCount;

    public float bulletdamage;
    public float bombdamage;
    public float attackspeed;
    public float fedorahealth;
    public float increasemoney;
    public float rageduration;
    public float bullethealth;
    public float siphoneddamage;
    public float enemieskilled;
    public float homingbulletdamage;
    public float freezeduration;

    void Start()
    {
    }

    void Update()
    {
        UpdateStats();
    }

    void UpdateStats()
    {
        // siphoneddamage is assigned further down, so this line uses the value from the previous
        // frame.
        bulletdamage = 1f * (itemListCount[0] * 0.1f) + siphoneddamage;
        bombdamage = 1f * (itemListCount[1]*0.5f);
        // Each item cuts 0.015, so two items give 0.1 - 0.03 = 0.07.
        attackspeed = 0.1f - itemListCount[2] * 0.15f * 0.1f;
        fedorahealth = 0 + itemListCount[3];
        increasemoney = itemListCount[4] * 0.1f;
        rageduration = (itemListCount[5] +2);
        bullethealth = 1 + itemListCount[6];
        // Grows with the enemieskilled count: 50 kills with two items give 50 * 0.02 = 1.
        siphoneddamage = enemieskilled *(itemListCount[7] * 0.01f);
        // Scales the bullet bonus: a bonus of 0.3 with two items at index 8 gives 0.3 + 0.06 =
        // 0.36.
        homingbulletdamage = bulletdamage + bulletdamage * (itemListCount[8] * 0.1f);
        freezeduration = itemListCount[9] * 0.5f;

    }
}
