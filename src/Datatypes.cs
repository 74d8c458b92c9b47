/*
 * Declares a callback type that receives a maze cell's new tile type.
 */
using UnityEngine;

public delegate void CellChanged(MazeFieldCell.TileType type);
