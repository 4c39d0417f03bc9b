/*
 * Spawns a set of heart objects and places three pickups at one of four preset layouts chosen at
 * random. Start caches each pickup's ItemController, picks a layout and gives each heart a random
 * pickup position as its target. Update waits until all three items report Taken, then calls set
 * on each, moves them to a newly drawn layout and points every heart at the first pickup's new
 * position. The layout methods only write positions through the cached ItemController references,
 * so they can only run after those references are filled in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickupController : MonoBehaviour
{
    public GameObject Pickup1;
    public GameObject Pickup2;
    public GameObject Pickup3;

     /// <summary>
     /// Cached in Start from the three pickup objects; every later read of position or Taken goes
     /// through these.
     /// </summary>
     ItemController Item1;
     ItemController Item2;
     ItemController Item3;
    public GameObject Heart;

    public List<GameObject> Hearts;

    // Start is called before the first frame update
    void Start()
    {
       
        // Fifteen hearts are created once, here. Update aims them again when the pickups move.
        for (int i = 0; i < 15; i++)
        {
            Hearts.Add(Instantiate(Heart));
        }

        
        Item1 = Pickup1.GetComponent<ItemController>();
        Item2 = Pickup2.GetComponent<ItemController>();
        Item3 = Pickup3.GetComponent<ItemController>();

        // The integer overload of Random.Range excludes its upper bound, so indicator is 0 to 3
        // and each of the four layouts has an equal chance.
        int indicator = Random.Range(0, 4);
        switch (indicator)
        {
            case 0:
                BotLeft();
                break;
            case 1:
                TopLeft();
                break;
            case 2:
                TopRight();
                break;
            case 3:
                BotRight();
                break;
        }


        foreach(GameObject obj in Hearts)
        {
           // Draws 0, 1 or 2 for each heart, so the fifteen hearts are spread roughly evenly
           // across the three pickups.
           int indicator2 = Random.Range(0, 3);
            
            if(indicator2 == 0)
                obj.GetComponent<HeartController>().Target = Item1.transform.position;
            if (indicator2 == 1)
                obj.GetComponent<HeartController>().Target = Item2.transform.position;
            if (indicator2 == 2)
                obj.GetComponent<HeartController>().Target = Item3.transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Item1.Taken && Item2.Taken && Item3.Taken)
        {
            Item1.set();
            Item2.set();
            Item3.set();

            int indicator = Random.Range(0, 4);
            switch (indicator)
            {
                case 0:
                    BotLeft();
                    break;
                case 1:
                    TopLeft();
                    break;
                case 2:
                    TopRight();
                    break;
                case 3:
                    BotRight();
                    break;
            }

            // Unlike in Start, every heart now targets Item1's position only.
            foreach (GameObject obj in Hearts)
                obj.GetComponent<HeartController>().Target = Item1.transform.position;

        }
    }

    void BotLeft()
    {
        Item1.transform.position = new Vector2(-12, 0);
        Item2.transform.position = new Vector2(-14, -8.5f);
        Item3.transform.position = new Vector2(0, -7.5f);
    }
    void TopLeft()
    {
        Item1.transform.position = new Vector2(-0.25f, 7.75f);
        Item2.transform.position = new Vector2(-14, 9f);
        Item3.transform.position = new Vector2(-12, 0);
    }
    void TopRight()
    {
        Item1.transform.position = new Vector2(-0.25f, 7.75f);
        Item2.transform.position = new Vector2(13, 7.8f);
        Item3.transform.position = new Vector2(14, 0);
    }
    void BotRight()
    {
        Item1.transform.position = new Vector2(14, 0);
        Item2.transform.position = new Vector2(14, -8);
        Item3.transform.position = new Vector2(0, -7.5f);
    }
}
