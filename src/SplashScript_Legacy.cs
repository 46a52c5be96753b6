using UnityEngine;
[System.Serializable]
public partial class SplashScript_Legacy : MonoBehaviour
{
    public Transform splash;
    public SplashScript_Legacy()
    {
    }
    public virtual void LateUpdate()
    {
        Particle[] particleArray1 = this.GetComponent<ParticleEmitter>().particles;
        int num1;
        for (num1 = 0; num1 < this.GetComponent<ParticleEmitter>().particleCount; ++num1)
        {
            // Only particles whose energy exceeds maxEnergy get a splash.
            if (particleArray1[num1].energy <= this.GetComponent<ParticleEmitter>().maxEnergy) continue;
            Transform transform1 = (Transform)UnityEngine.Object.Instantiate((UnityEngine.Object)this.splash, particleArray1[num1].position, UnityEngine.Quaternion.identity);
            // Zero energy ends the particle, so it splashes once.
            particleArray1[num1].energy = 0.0f;
            UnityEngine.Object.Destroy((UnityEngine.Object)transform1.gameObject, 0.5f);
        }
        // Edits to the particle array take effect only when it is assigned back.
        this.GetComponent<ParticleEmitter>().particles = particleArray1;
    }
}
