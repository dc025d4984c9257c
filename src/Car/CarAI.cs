using Song.Unity;
using Song.Unity.GameObjects;
using UnityEngine;
using jalriNor.Cs;

namespace Car
{
	/// <summary>
	/// The rival car of a race: an "AICar" object with the red model of the equipped car, driven
	/// along the section's AI nodes while the player's car plays, as fast as a car that took one gas:
	/// the player passes it by taking the race map's gas and speed-up items.
	/// </summary>
	public class CarAI : MonoBehaviour
	{
		public CarManager car;
		private const float Speed = GameConfig.MinSpeed + GameConfig.gasAddSpeed;

		private Transform[] nodes;
		private GameObject aiCar;
		private GameObject model;
		private float distance;
		private float carStart;
		private bool running;

		/// <summary>
		/// The player's place, 1 or 2, from how far each car has come since the start line.
		/// </summary>
		public int PlayerRank
		{
			get { return car.follower.curDistance - carStart >= distance ? 1 : 2; }
		}

		public void SetAINodes(Transform[] aiNodes)
		{
			nodes = aiNodes;
			distance = 0;
			carStart = car.follower.curDistance;
			running = false;
			if (aiCar == null)
			{
				aiCar = new GameObject("AICar");
				model = SingletonScript<ResourcesMgr>.Instance.GetObj(Utils.GetCarPath(ColorState.RED, SingletonScript<GameModel>.Instance.GetCar(Singleton<GameContext>.Instance.car_config)));
				if (model != null)
				{
					model.transform.SetParent(aiCar.transform, false);
					model.transform.localPosition = Vector3.zero;
				}
			}
			Place();
		}

		public void Play()
		{
			running = true;
		}

		/// <summary>
		/// The AI car leaves the road; its model goes back to the pool.
		/// </summary>
		public void Release()
		{
			running = false;
			SingletonScript<ResourcesMgr>.Instance.ReleaseObj(model);
			Destroy(aiCar);
			aiCar = null;
		}

		void Update()
		{
			if (running && aiCar != null && car.IsPlaying)
			{
				distance += Speed * Time.deltaTime;
				Place();
			}
		}

		/// <summary>
		/// Puts the AI car at its distance along the nodes; it stops at the last one.
		/// </summary>
		void Place()
		{
			if (aiCar == null || nodes.Length == 0)
			{
				return;
			}
			float left = distance;
			for (int i = 1; i < nodes.Length; i++)
			{
				float segment = Vector3.Distance(nodes[i - 1].position, nodes[i].position);
				if (left <= segment)
				{
					aiCar.transform.position = Vector3.Lerp(nodes[i - 1].position, nodes[i].position, segment > 0 ? left / segment : 1);
					return;
				}
				left -= segment;
			}
			aiCar.transform.position = nodes[nodes.Length - 1].position;
			running = false;
		}
	}
}
