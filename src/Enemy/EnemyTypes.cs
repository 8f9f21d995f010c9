public enum EnemyTypes
    {
        obj,
        creature,
        other
    }
