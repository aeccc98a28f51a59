/*
 * Publishes itself as the static instance and clears it when destroyed.
 */
namespace BriteRa
{
	public class GameManager : AbstractGameManager
	{
		public static GameManager instance;
		public PlayerInput player;

		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			instance = null;
		}
	}
}
