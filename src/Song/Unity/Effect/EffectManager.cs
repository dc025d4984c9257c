/*
 * Plays pooled particle effects for a set time and then hands them back to ResourcesMgr. Play and
 * PlayCollideBucketEffect start the matching coroutine only for a non-null, non-empty name. Each
 * coroutine takes an object from ResourcesMgr and places it. It turns on every ParticleEmitter and
 * ParticleSystem under the object and waits the given time. Then it stops emission, clears the
 * systems and releases the object. The collide variant first puts the given mesh on particle
 * renderers that draw meshes. If the pool returns no object, nothing plays and nothing is
 * released.
 */
using UnityEngine;
using System.Collections;
using Song.Unity.GameObjects;

namespace Song.Unity.Effect
{
	/// <summary>
	/// 特效播放管
	/// </summary>
	public class EffectManager : SingletonScript<EffectManager>
	{
		/// <summary>
		/// 播放特效
		/// </summary>
		/// <param name="effectName"></param>
		/// <param name="position"></param>
		/// <param name="euler"></param>
		/// <param name="parent"></param>
		/// <param name="time">播放时长</param>
		public void Play (string effectName, Vector3 position, Vector3 euler, Transform parent = null, float time = 1)
		{
			if (effectName != string.Empty && effectName != null) {
				StartCoroutine (PlayC(effectName, position, euler, parent, time));
			}
		}

		/// <summary>
		/// 播放特效(延时)
		/// </summary>
		/// <param name="effectName"></param>
		/// <param name="position"></param>
		/// <param name="euler"></param>
		/// <param name="parent"></param>
		/// <param name="time">播放时长</param>
		/// <returns></returns>
		public IEnumerator PlayC (string effectName, Vector3 position, Vector3 euler, Transform parent = null, float time = 1)
		{
			// Position and euler are applied as local values, so they are relative to the given
			// parent, or to whatever parent the object already has when none is given.
			GameObject go = ResourcesMgr.Instance.GetObj (effectName, null, false);
			if (go) {
				if (parent != null) {
					go.transform.parent = parent;
				}
				go.transform.localPosition = position;
				go.transform.localEulerAngles = euler;
				// Both the legacy ParticleEmitter and the ParticleSystem components are collected
				// once here, and the same arrays are used to switch them off after the wait.
				ParticleEmitter[] particleEmitters = go.GetComponentsInChildren<ParticleEmitter> ();
				ParticleSystem[] particleSystems = go.GetComponentsInChildren<ParticleSystem> ();
				for (int i = 0; i < particleEmitters.Length; i++) {
					ParticleEmitter pe = particleEmitters [i];
					pe.enabled = true;
					pe.emit = true;
				}
				for (int i = 0; i < particleSystems.Length; i++) {
					ParticleSystem ps = particleSystems [i];
					ps.enableEmission = true;
					ps.Play ();
				}
				// WaitForSeconds counts scaled time, so with the default time of 1 the effect
				// lasts one game second and stretches or shrinks with Time.timeScale.
				yield return new WaitForSeconds (time);

				for (int i = 0; i < particleEmitters.Length; i++) {
					ParticleEmitter pe = particleEmitters [i];
					pe.enabled = false;
				}
				for (int i = 0; i < particleSystems.Length; i++) {
					ParticleSystem ps = particleSystems [i];
					ps.enableEmission = false;
					// Clear removes particles still alive, so the object goes back to the pool
					// with nothing left showing.
					ps.Clear ();
				}
				// Release comes only after the wait and the shutdown of every emitter and system.
				ResourcesMgr.Instance.ReleaseObj (go);
			}
		}
		
		/// <summary>
		/// 播放装饰物碰撞效果
		/// </summary>
		/// <param name="effectName"></param>
		/// <param name="position"></param>
		/// <param name="euler"></param>
		/// <param name="parent"></param>
		/// <param name="time">播放时长</param>
		public void PlayCollideBucketEffect (string effectName, Vector3 position, Vector3 euler, Transform parent = null, float time = 1, Mesh mesh = null)
		{
			if (effectName != string.Empty && effectName != null) {
				StartCoroutine (PlayCollideBucketEffectC(effectName, position, euler, parent, time, mesh));
			}
		}

		/// <summary>
		/// 播放装饰物碰撞效果(延时)
		/// </summary>
		/// <param name="effectName"></param>
		/// <param name="position"></param>
		/// <param name="euler"></param>
		/// <param name="parent"></param>
		/// <param name="time">播放时长</param>
		/// <returns></returns>
		public IEnumerator PlayCollideBucketEffectC (string effectName, Vector3 position, Vector3 euler, Transform parent = null, float time = 1, Mesh mesh = null)
		{
			GameObject go = ResourcesMgr.Instance.GetObj (effectName, null, false);
			if (go) {
				if (parent != null) {
					go.transform.parent = parent;
				}
				// The mesh is applied only to renderers in Mesh render mode, so billboard parts of
				// the same effect keep their look. The new mesh stays on the pooled object after
				// release.
				if (mesh) {
					ParticleSystemRenderer[] renderers = go.GetComponentsInChildren<ParticleSystemRenderer>();
					for (int i = 0; i < renderers.Length; i++) {
						if (renderers [i].renderMode == ParticleSystemRenderMode.Mesh) {
							renderers [i].mesh = mesh;			
						}			
					}
				}
				go.transform.localPosition = position;
				go.transform.localEulerAngles = euler;
				ParticleEmitter[] particleEmitters = go.GetComponentsInChildren<ParticleEmitter> ();
				ParticleSystem[] particleSystems = go.GetComponentsInChildren<ParticleSystem> ();
				for (int i = 0; i < particleEmitters.Length; i++) {
					ParticleEmitter pe = particleEmitters [i];
					pe.enabled = true;
					pe.emit = true;
				}
				for (int i = 0; i < particleSystems.Length; i++) {
					ParticleSystem ps = particleSystems [i];
					ps.enableEmission = true;
					ps.Play ();
				}
				// Same timing as PlayC: scaled seconds, then the emitters are shut down and the
				// object is released.
				yield return new WaitForSeconds (time);

				for (int i = 0; i < particleEmitters.Length; i++) {
					ParticleEmitter pe = particleEmitters [i];
					pe.enabled = false;
				}
				for (int i = 0; i < particleSystems.Length; i++) {
					ParticleSystem ps = particleSystems [i];
					ps.enableEmission = false;
					ps.Clear ();
				}
				ResourcesMgr.Instance.ReleaseObj (go);
			}
		}
	}
}
