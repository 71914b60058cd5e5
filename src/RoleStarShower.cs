/*
 * Gives the first n of five star sprites one name and the rest another.
 */
using UnityEngine;

public class RoleStarShower : MonoBehaviour {
    public UISprite[] stars;
	public void ShowStars(int n) {
		for(int i = 0; i < 5; ++i)
		{
			if(i < n)
			{
				stars[i].spriteName = "星级";
			}
			else
			{
				stars[i].spriteName = "星级灰";
			}
		}
	}
}
