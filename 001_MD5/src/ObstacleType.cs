/*
 * Obstacle kinds grouped by tens: grass from 0, rock from 10, tree from 20 and hydrant at 30.
 */
#region

#endregion

public enum ObstacleType
{
    Grass0,
    Grass1,
    Grass2,
    Grass3,
    Grass4,
    Rock0 = 10,
    Rock1,
    Rock2,
    Tree0 = 20,
    Tree1,
    Tree2,
    Hydrant = 30
}
