/*
 * Holds shared static tables of attack, hit-point and delay numbers for heroes, the tower, walls,
 * archers and catapults. The TowerHPs and WallHPs tables have seven entries and the rest have six.
 * Nothing stops other code from writing to these public arrays.
 */
using UnityEngine;

public class GameStats : MonoBehaviour
{
    public static int maxLevel = 10;
    public static int[] HeroAttacks = new int[] { 40, 60, 80, 120, 160, 200};
    public static int[] TowerHPs = new int[] {    1000, 1200, 1500, 2000, 2500, 3000, 4000 };
    public static int[] WallHPs = new int[] {      100,  150,  200,  300,  450,  600,  800  };
    public static int[] ArcherAttacks = new int[] {15,  20,   25,   35,   50,   80 };
    public static float[] ArcherDelays = new float[] {2.5f, 2.4f, 2.2f, 2.0f, 1.8f, 1.3f};
    public static int[] CatapultAttacks = new int[]{20,  25,   35,   50,   80,   100};
    public static float[] CatapultDelays = new float[]{3.0f, 2.8f, 2.6f, 2.4f, 2.2f, 2.0f};
}
