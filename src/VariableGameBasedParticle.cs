/*
 * On Start, restyles the attached particle system to match the store's currency theme, picking a
 * 2D material or 3D mesh rendering, and can set its gravity by currency type.
 */
using UnityEngine;

public class VariableGameBasedParticle : MonoBehaviour
{
    public enum E_PARTICLE_TYPE { _2D, _3D };
    public E_PARTICLE_TYPE particleType;
    public bool affectParticleGravity;
    public float coinGravity;
    public float cashGravity;

    // Use this for initialization
    void Start() 
    {
        ParticleSystem myPs = transform.GetComponent<ParticleSystem>();

        switch (particleType)
        {
            case E_PARTICLE_TYPE._2D:
                myPs.renderer.sharedMaterial = App.StoreConfig.CurrencyTheme.GetParticleMaterial2D();
            break;

            case E_PARTICLE_TYPE._3D:
                ParticleSystemRenderer psRend = transform.GetComponent<ParticleSystemRenderer>();
                // Mesh render mode is needed for the theme mesh to be drawn in place of
                // billboards.
                psRend.renderMode = ParticleSystemRenderMode.Mesh;
                psRend.mesh = App.StoreConfig.CurrencyTheme.GetParticleMesh();
                myPs.renderer.sharedMaterial = App.StoreConfig.CurrencyTheme.GetParticleMaterial3D();
            break;
        }

        if (affectParticleGravity)
        {
            // Credits and Coins use coinGravity, and Chips and Cash use cashGravity; any other
            // currency keeps the authored gravity.
            switch (App.StoreConfig.CurrencyTheme.mainCurrencyType)
            {
                case StoreCurrencySprites.Credits:
                case StoreCurrencySprites.Coins:
                    myPs.gravityModifier = coinGravity;
                break;
                case StoreCurrencySprites.Chips:
                case StoreCurrencySprites.Cash:
                    myPs.gravityModifier = cashGravity;
                break;
            }
        }
    }
}
