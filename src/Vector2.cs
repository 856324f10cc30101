namespace GalaxyHopper
{
    /// <summary>
    /// A point in the 800x480 landscape space. A class, not a struct: CamSetting.copy writes into
    /// its own focus field by field, so keyframes are not shared.
    /// </summary>
    class Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2(Vector2 v)
        {
            this.x = v.x;
            this.y = v.y;
        }
    }
}
