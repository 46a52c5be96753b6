/*
 * Spawns a splash at each particle whose energy exceeds the emitter's maximum, zeroes that
 * particle's energy and destroys the spawned splash half a second later.
 */
using UnityEngine;
[System.Serializable]
public partial class SplashScript_Legacy : MonoBehaviour
{
    public Transform splash;
    public virtual void LateUpdate()
    {
        Particle[] particles = this.GetComponent<ParticleEmitter>().particles;
        for (int i = 0; i < this.GetComponent<ParticleEmitter>().particleCount; ++i)
        {
            if (particles[i].energy <= this.GetComponent<ParticleEmitter>().maxEnergy) continue;
            Transform splashCopy = Object.Instantiate(this.splash, particles[i].position, Quaternion.identity);
            particles[i].energy = 0.0f;
            Object.Destroy(splashCopy.gameObject, 0.5f);
        }
        // The loop edits a local array, so it must be assigned back for the zeroed energies to
        // reach the emitter.
        this.GetComponent<ParticleEmitter>().particles = particles;
    }
}
