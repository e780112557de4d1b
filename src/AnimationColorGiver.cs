/*
 * A colour crystal that, when the player touches it, freezes the player's movement and lights and
 * sends its particles toward the player's head. Each particle that arrives moves the head and
 * light colour a step from the old colour to this crystal's colour. While active, the crystal
 * shrinks and its glow and emission pulse down over timeToGetCristal seconds. It then grants the
 * colour, unfreezes the player, stops the parent sinusoid and the PositionnementSphere, and
 * destroys itself.
 */
using UnityEngine;

public class AnimationColorGiver : MonoBehaviour
{
    public float periodGlow = 2f;
    public float timeToGetCristal = 3f;
    public ParticleSystem part1;


    private ParticleSystem currentPart;
    private Vector3 goalPosition;

    public PositionnementSphere pS;

    private AnimationPlayer an;
    private bool activated = false;
    private float timerGlow = 0;
    private int countPartCristal;
    public float numbPart = 120;
    private ParticleSystem.Particle[] particles = new ParticleSystem.Particle[200];
    private Vector3 baseSize;
    private Vector3 basePartSize;

    private Renderer rend;
    private Light lightCristal;
    public float intensityLight = 0.9f;
    public int partAmount = 40;
    private Color colGiven;
    private Color lastColor;

    public int colGivenInt = 0;

    private PlayerController playerController;
    private PlayerLightColorControl playerLightColorControl;
    private PlayerLightControl playerLightControl;
    // Start is called before the first frame update
    void Start()
    {
        this.part1.Pause();
        this.baseSize = this.transform.localScale;
        this.basePartSize = this.part1.transform.localScale;
        this.an = FindObjectOfType<AnimationPlayer>();
        this.rend = GetComponent<Renderer>();
        this.lightCristal = GetComponent<Light>();
        this.playerController = FindObjectOfType<PlayerController>();
        this.playerLightColorControl = FindObjectOfType<PlayerLightColorControl>();
        this.playerLightControl = FindObjectOfType<PlayerLightControl>();

        // Only 0, 1 and 2 map to colours. Any other value leaves colGiven at the default all-zero
        // Color.
        if (this.colGivenInt == 0)
        {
            this.colGiven = Color.cyan;
        }
        else if (this.colGivenInt == 1)
        {
            this.colGiven = Color.yellow;
        }
        else if (this.colGivenInt == 2)
        {
            this.colGiven = Color.magenta;
        }
        else{
            Debug.Log("Not known Color");
        }

        this.lightCristal.color = this.colGiven;
        this.rend.material.SetColor("_EmissionColor", this.intensityLight * this.colGiven);
        this.rend.material.SetColor("_MainColor", this.colGiven);
        ParticleSystem.MainModule main = this.part1.main;
        main.startColor = this.colGiven;
    }

    private void OnCollisionEnter(Collision col)
    {
        print(col.gameObject.name);
        // Matching is by exact object name. lastColor records the head colour at contact, and
        // getColor blends from it. Resetting the count restarts the blend from zero.
        if(col.gameObject.name == "PlayerGroup")
        {
            this.goalPosition = col.gameObject.GetComponentInChildren<AnimationPlayer>().head.position - 0*Vector3.up;
            this.part1.Play();
            this.activated = true;
            this.playerController.NoLongerAllowMovement();
            this.playerLightColorControl.setFreezeLightState(true);
            this.playerLightControl.setFreezeLightControlState(true);
            this.playerLightControl.setLightOff();
            this.lastColor = this.an.getHeadColor();
            
            this.countPartCristal = 0;
        }
    }

    public Color getColor(float progression)
    {
        return (1 - progression)*lastColor + progression*this.colGiven;
    }

    private void cristalGlow()
    {
        this.timerGlow += Time.deltaTime;
        // Intensity pulses with period periodGlow and its swing fades out: at timerGlow 0 it peaks
        // at 2, and near timeToGetCristal it settles at 1.
        this.lightCristal.intensity = 1 + (this.timeToGetCristal - this.timerGlow)/this.timeToGetCristal * Mathf.Abs(Mathf.Cos(Mathf.PI * (this.timerGlow)/this.periodGlow));
    }

    // Update is called once per frame
    void Update()
    {
        if(this.activated)
        {
            this.cristalGlow();
        }
        // Re-aimed every frame, so the particles follow the head as it moves.
        this.goalPosition = this.an.head.position;
        this.currentPart = GetComponentInChildren<ParticleSystem>();
        int aliveParticles = this.currentPart.GetParticles(particles);
        this.transform.LookAt(goalPosition);
        ParticleSystem.EmissionModule em = this.currentPart.emission;
        // timerGlow only advances while activated. Before contact it is 0, so the rate factor is 1
        // and the rate stays at partAmount.
        em.rateOverTime = this.partAmount * ((this.timeToGetCristal - this.timerGlow)/this.timeToGetCristal) * Mathf.Abs(Mathf.Cos(Mathf.PI * (this.timerGlow) / this.periodGlow));

        // With timeToGetCristal 3 and timerGlow 1.5, the crystal is at half size and the particle
        // system at 0.6 of its base scale. The 0.1 floor keeps particles from shrinking to
        // nothing.
        this.transform.localScale = (this.timeToGetCristal - this.timerGlow)/this.timeToGetCristal * this.baseSize;
        this.currentPart.transform.localScale = (0.1f + (this.timeToGetCristal - this.timerGlow)/this.timeToGetCristal) * this.basePartSize;

        for (int i = 0; i < aliveParticles; i++)
        {
            // Every live particle is steered at speed 2 straight toward the head, up to the 200
            // the buffer holds.
            particles[i].velocity = (2) * (goalPosition - particles[i].position).normalized;
            if ((particles[i].position-goalPosition).magnitude < 0.2f)
            {
                // A particle staying within 0.2 is counted again on each frame it remains there,
                // and its lifetime is halved each time.
                particles[i].remainingLifetime *= 0.5f;
                this.countPartCristal++;

                // Blend progress, at most 1. 60 particles out of 120 gives a colour halfway between
                // the old head colour and colGiven.
                float percentageStolen = Mathf.Min(this.countPartCristal / this.numbPart, 1);
                Color newAnimationColor = this.getColor(percentageStolen);
                this.playerLightColorControl.setColorLights(newAnimationColor);
                this.an.setHeadColor(newAnimationColor);
            }
        }
        this.currentPart.SetParticles(particles, aliveParticles);
        // This is reachable only after contact, since timerGlow grows only while activated.
        if(this.timerGlow > this.timeToGetCristal)
        {
            this.playerLightColorControl.addColor(this.colGivenInt);
            this.playerLightColorControl.setFreezeLightState(false);
            this.playerLightControl.setFreezeLightControlState(false);
            this.playerController.AllowMovement();
            this.GetComponentInParent<AnimationSinusoid>().timeFactor = 0;
            this.pS.stopAll();
            this.activated = false;
            Destroy(this.gameObject);
        }

    }
}
