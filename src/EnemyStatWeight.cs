/// <summary>
/// One attribute ("STR", "VIT", "DEX", "INT" or "WIS") and its weight in an enemy build's stat
/// rolls (CharacterStats.getEnemyStatWeighting).
/// </summary>
public class EnemyStatWeight
{
    public string statName;
    public int statWeight;

    public EnemyStatWeight(string statName, int statWeight)
    {
        this.statName = statName;
        this.statWeight = statWeight;
    }
}
