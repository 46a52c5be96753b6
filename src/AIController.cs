using UnityEngine;

/// <summary>
/// An enemy's state. Its movement and shooting are driven from enemytype.
/// </summary>
public class AIController : MonoBehaviour {

	public enum EnemyType { Idle, Attacking }

	public EnemyType enemytype;
}
