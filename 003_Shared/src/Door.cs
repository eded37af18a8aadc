/*
 * Plain data holder for a door's index, state, image index, tick and map location.
 */
using System.Drawing;
using Library;

public class Door
{
    public byte index;
    public DoorState DoorState;
    public byte ImageIndex;
    public long LastTick;
    public Point Location;
}
