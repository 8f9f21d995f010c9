/// <summary>
/// Enemy categories; talking raises insanity with 33% chance for obj, 25% for creature, otherwise
/// never.
/// </summary>
public enum EnemyTypes
    {
        obj,
        creature,
        other,
        arms_dealer
    }
