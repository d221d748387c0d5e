namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Placement of view on the screen.
    /// <para>
    /// For vertical placement, pick TOP or BOTTOM. For horizontal placement,
    /// pick LEFT, RIGHT or CENTER_HORIZONTAL.
    /// </para>
    /// </summary>
    public enum Gravity
    {
        /*
         * Vertical placement constant. Push object to the top of its container,
         * not changing its size.
         */
        TOP = 0x00000030,

        /*
         * Vertical placement constant. Push object to the bottom of its container,
         * not changing its size.
         */
        BOTTOM = 0x00000050,

        /*
         * Horizontal placement constant. Push object to the left of its container,
         * not changing its size.
         */
        LEFT = 0x00000003,

        /*
         * Horizontal placement constant. Push object to the right of its container,
         * not changing its size.
         */
        RIGHT = 0x00000005,

        /*
         * Center horizontally within its container.
         */
        CENTER_HORIZONTAL = 0x00000001,
    }
}
