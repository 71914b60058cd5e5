/*
 * Holds one stage's star score thresholds, time limit and score distance.
 */
using UnityEngine;

///
/// Game stage configs
///
public class StageConfig{
	public int[] StarConditionScores = {0, 50000, 100000};
	public float TimeLimit = 60;
	public int ScoreDist = 3000;
}
