using UnityEngine;

/// <summary>
/// UISavedLayoutParticle - Child class for UISavedLayout.
/// When added to a game object,
/// this class will adjust the position, rotation, scale and
//  velocity of the attached particle system based on a layout. 
/// This allows efficient adjustment to narrow / wide screens.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Particle System")]
[ExecuteInEditMode]
[RequireComponent(typeof(ParticleSystem))]
public class UISavedLayoutParticle : UISavedLayout {
    [System.Serializable]
    public class UISavedLayoutParticleData
    {
        public bool saveNow;
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale = new Vector3(1, 1, 1);

        public Vector3 velocityOverLifetimeRandomMin;
        public Vector3 velocityOverLifetimeRandomMax;
    }

    private UISavedLayoutParticleData currentParticles;
    // public access so we can use inspector
    public UISavedLayoutParticleData portraitParticles;
    public UISavedLayoutParticleData landscapeParticles;
    public bool resetParticlesOnChange;
    private ParticleSystem particles;

    protected override void Awake()
    {
        base.Awake();
        particles = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    private void Update () 
    {}


    protected override void Reposition(UISavedLayoutType layout)
    {
        base.Reposition(layout);
        if (layout == UISavedLayoutType.Portrait)
        {
            currentParticles = portraitParticles;
        }
        else
        {
            currentParticles = landscapeParticles;
        }
    }
    
    
    private void saveNow(UISavedLayoutParticleData layoutParticle)
    {
        layoutParticle.saveNow = false;
        
        layoutParticle.position = transform.localPosition;
        layoutParticle.rotation = transform.localRotation.eulerAngles;
        layoutParticle.scale = transform.localScale;
    }
}
