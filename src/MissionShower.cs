/*
 * Shows one mission entry: SetUp writes its sprite name and text, and SprPos returns the sprite's
 * world position.
 */
using UnityEngine;

public class MissionShower : MonoBehaviour 
{
    public UISprite mySpr;
    public UILabel myText;

    public void SetUp(string spr, string text)
    {
        mySpr.spriteName = spr;
        myText.text = text;
    }

    public Vector3 SprPos()
    {
        return mySpr.transform.position;
    }

}
