/*
 * Mirrors a cell's tile type onto its sprite: hidden for None, otherwise named after the
 * lower-cased type name, except Base, which uses "eagle0".
 */
using UnityEngine;

public class MazeFieldCellViewController : MonoBehaviour
{
    public UISprite sprite;
    public MazeFieldCell controller;

    void Awake()
    {
        // Subscribing in Awake means only changes raised after this point reach the sprite.
        controller.OnCellChanged += CellChanged;
    }

    void CellChanged(MazeFieldCell.TileType type)
    {
        if (type == MazeFieldCell.TileType.None)
        {
    		sprite.enabled = false;
    		return;
        }
        else
        {
    		sprite.enabled = true;
        }


        if (type == MazeFieldCell.TileType.Base)
        {
            sprite.spriteName = "eagle0";
        }
        else
        {
            sprite.spriteName = type.ToString().ToLower();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
