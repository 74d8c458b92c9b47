/*
 * Holds one maze tile with its grid position and works out from the tile type how players and
 * projectiles treat it. Setting Tile rewrites both behaviour fields and then raises OnCellChanged,
 * which a view can subscribe to so it can redraw. Hit turns destroyable tiles into craters through
 * the same setter, so listeners are notified of damage as well.
 */
using UnityEngine;

public class MazeFieldCell : MonoBehaviour
{
    public MazeFieldCellViewController viewController;

    /// <summary>
    /// Both start at -1 until assigned; ToString prints them as "X;Y", e.g. "3;10".
    /// </summary>
    public int X = -1;
    public int Y = -1;

    private MazeFieldCell.TileType _tile;

    public ProjectileBehaviour ForProjectile;

    public PlayerBehaviour ForPlayer;

    public event CellChanged OnCellChanged;

    /// <summary>
    /// Raises OnCellChanged only when a handler is subscribed, so no null delegate is invoked.
    /// </summary>
    public void CallCellChanged(TileType type)
    {
        if (this.OnCellChanged != null)
        {
            this.OnCellChanged(type);
        }
    }

    public TileType Tile
    {
        get { return _tile; }
        // A value outside the listed cases keeps the previous ForPlayer and ForProjectile values.
        set
        {
            _tile = value;
            switch (value)
            {
                case TileType.None:
                    ForPlayer = PlayerBehaviour.Movable;
                    ForProjectile = ProjectileBehaviour.None;
                    break;
                case TileType.Brick:
                    ForPlayer = PlayerBehaviour.Blocked;
                    ForProjectile = ProjectileBehaviour.Destroyable;
                    break;
                case TileType.Water:
                    ForPlayer = PlayerBehaviour.Blocked;
                    ForProjectile = ProjectileBehaviour.None;
                    break;
                case TileType.Water_Up:
                    ForPlayer = PlayerBehaviour.Blocked;
                    ForProjectile = ProjectileBehaviour.None;
                    break;
                case TileType.Water_Down:
                    ForPlayer = PlayerBehaviour.Blocked;
                    ForProjectile = ProjectileBehaviour.None;
                    break;
                case TileType.Bridge:
                    ForPlayer = PlayerBehaviour.Movable;
                    ForProjectile = ProjectileBehaviour.None;
                    break;
                case TileType.Crater:
                    ForPlayer = PlayerBehaviour.Movable;
                    ForProjectile = ProjectileBehaviour.None;
                    break;
                case TileType.Bush:
                    ForPlayer = PlayerBehaviour.Movable;
                    ForProjectile = ProjectileBehaviour.None;
                    break;
                case TileType.Beton:
                    ForPlayer = PlayerBehaviour.Blocked;
                    ForProjectile = ProjectileBehaviour.Immune;
                    break;
                case TileType.Base:
                    ForPlayer = PlayerBehaviour.Blocked;
                    ForProjectile = ProjectileBehaviour.Destroyable;
                    break;
            }

            // Fired after both behaviour fields are updated, and even when the new value equals
            // the old one, so listeners always see matching state.
            CallCellChanged(value);
        }
    }

    public enum ProjectileBehaviour
    {
        None,
        Destroyable,
        Immune
    }

    public enum PlayerBehaviour
    {
        Movable,
        Blocked
    }

    public enum TileType
    {
        None = 0,
        Brick,
        Water,
        Water_Up,
        Water_Down,
        Bridge,
        Crater,
        Bush,
        Beton,
        Base
    }

    public override string ToString()
    {
        return X + ";" + Y;
    }

    /// <summary>
    /// Only Destroyable tiles (Brick and Base) become Crater; a Crater's projectile behaviour is
    /// None, so later hits on it change nothing.
    /// </summary>
    public void Hit()
    {
        if (ForProjectile == ProjectileBehaviour.Destroyable)
        {
            Tile = TileType.Crater;
        }
    }
}
