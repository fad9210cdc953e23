/*
 * Handles an object named "coffe" entering this trigger. Both colliders are disabled, and the
 * parent cup loses its drag component and is tilted. After the tween, the sprites change, the
 * shared coffee count drops and the cup is destroyed a second later. At a count of -1, an
 * animation on Game.instance.d plays and then hides it.
 */
using UnityEngine;

public class CollisionCoffeScript : MonoBehaviour {
    GameObject cup;
	void Start () {
	
		
	
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "coffe") {
            gameObject.collider2D.enabled = false;
            other.collider2D.enabled = false;
         
            cup = other.transform.parent.gameObject;
            Destroy(cup.GetComponent<DragAndDrop5>());
           
            GameObject.Find("ZernaSound").GetComponent<MSound>().play();
            LeanTween.rotateZ(cup, 50, 1.5f).onComplete = () =>
            {
           
                               
                              
                cup.GetComponent<MSprite>().src = "img/cup";
                cup.transform.localScale = new Vector3(0.6491093f, 0.6491093f);
              
                // The machine sprite is picked by the count before it is decremented. For example,
                // a count of 3 shows img/cm_3 and then becomes 2.
                Game.instance.obj[5].GetComponent<MSprite>().src = "img/cm_" + Game.instance.countCoffe;
                Game.instance.obj[5].transform.localPosition = new Vector3(0.26f, 5.42f);
                Game.instance.countCoffe--;
                Invoke("DestroiCup", 1);
                Debug.Log("AAAAAAA " + Game.instance.countCoffe);


                if (Game.instance.countCoffe == -1)
                {
                    Game.instance.d.renderer.enabled = true;

                    Game.instance.d.GetComponent<MAnimatedSprite>().paused = false;

                    Game.instance.d.GetComponent<MAnimatedSprite>().play(1, 14, true, target => {
                       
                        Game.instance.d.renderer.enabled = false;
                    });


                }
            };

        }

        

    }
    void DestroiCup() {
        Destroy(cup);
        // Re-enabling this trigger lets the next cup be handled.
        gameObject.collider2D.enabled = true;
    }
	void Update () {
	
		
	
	}
}
