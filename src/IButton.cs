/*
 * Runs a coffee-making step chosen by the name of the object this script is attached to. Clicking
 * coffee_off starts the pour animation and sounds, and the pour animation's delegate swaps in
 * cup2, enables milk_off and starts the steam. Clicking any other object sets the milk cup and
 * shows NextBtn. Update re-enables coffee_off's collider once, when Game.instance.countCoffe is
 * zero.
 */
using UnityEngine;

public class IButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	void OnMouseDown()
	{
		if(gameObject.name == "coffee_off")
		{
			// Turning the collider off stops further clicks on this object until Update turns it
			// back on.
			gameObject.collider2D.enabled = false;
			gameObject.GetComponent<MSprite>().src = "img/coffee_on";
			GameObject.Find("CoffeMachineSound").GetComponent<MSound>().play();
			// Calls showCup1 after two seconds to swap the cup to cup1.
			Invoke("showCup1", 2);
			Game.instance.obj[4].GetComponent<MAnimatedSprite>().paused = false;
			// Frames 1 to 9; the delegate swaps in cup2, hides the pour sprite, opens milk_off to
			// clicks and starts the steam.
			Game.instance.obj[4].GetComponent<MAnimatedSprite>().play(1,9,true,delegate {
				Game.instance.obj[6].GetComponent<MSprite>().src = "img/cup2";
				Game.instance.obj[4].renderer.enabled= false;
				GameObject.Find("milk_off").collider2D.enabled = true;	
				playSteamAnimation();
			});
			GameObject.Find("NalivanieSound").GetComponent<MSound>().play();
			Game.instance.obj[4].renderer.enabled= true;
		}
		else
		{
			
			Game.instance.obj[6].GetComponent<MSprite>().src = "img/cup_milk";
			GameObject.Find ("NextBtn").renderer.enabled = true;
			GameObject.Find ("NextBtn").collider2D.enabled = true;
			Game.instance.c.renderer.enabled = true;
			Game.instance.c.GetComponent<MAnimatedSprite>().paused = false;
			Game.instance.c.GetComponent<MAnimatedSprite>().play(1,14,true,delegate {
			
				Game.instance.c.renderer.enabled = false;				
			});
		}
	}
	void showCup1()
	{
		Game.instance.obj[6].GetComponent<MSprite>().src = "img/cup1";				
	}
	void playSteamAnimation()
	{
		Game.instance.b.GetComponent<MAnimatedSprite>().paused = false;
		Game.instance.b.renderer.enabled = true;
		Game.instance.b.GetComponent<MAnimatedSprite>().play(1,14,true,delegate {
			Game.instance.b.renderer.enabled = false;	
		});
	}
	
	bool reenabled;
	void Update()
	{	
		if(Game.instance.countCoffe == 0 && !reenabled)
		{
			if(gameObject.name == "coffee_off")
			{
				// reenabled makes this run once; the count goes on to -1.
				reenabled = true;
				gameObject.collider2D.enabled = true;	
			}
		}
	}
}
