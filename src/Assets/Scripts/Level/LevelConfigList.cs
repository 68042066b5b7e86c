/*
 * Component holding per-level configs, where array index i describes level_(i+1).
 */
using UnityEngine;

public class LevelConfigList : MonoBehaviour {

	public LevelConfig[] configList;
}
