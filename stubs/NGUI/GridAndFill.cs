// Stand-in for NGUI: the grid's reverse order and the sprite's fill amount (a cooldown mask), kept as state; nothing is drawn.
public partial class UIGrid
{
    /// <summary>Lay the children out in reverse order (right-aligned rows); kept as state.</summary>
    public bool inverseOrder;
}

public partial class UIBasicSprite
{
    /// <summary>How much of the sprite is filled, 0 to 1 (a cooldown mask); kept as state.</summary>
    public float fillAmount = 1f;
}
