/// <summary>
/// Four tower skill cooldowns and their cooldown sprites, serializable so Unity saves them as one
/// nested inspector field.
/// </summary>
[System.Serializable]
public class TowerProperties
{
    public float MissileCD;
    public float MonsterMissileCD;
    public float SuperBombCD;
    public float SuperShieldCD;
    public UISprite MissileCdIcon;
    public UISprite MonsterMissileCdIcon;
    public UISprite SuperBombCdIcon;
    public UISprite SuperShieldCdIcon;
}
