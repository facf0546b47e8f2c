using UnityEngine;

public class Ps_circulo : MonoBehaviour
{
    public int frequency = 2;
    public float resolution = 20;
    public float amplitude = 1;
    public float zvalue;

    /// <summary>
    /// Shapes the attached ParticleSystem so each particle's velocity traces a circle: x follows
    /// sine, y follows cosine, and z picks per particle between 10 and zvalue.
    /// </summary>
    void Crear_c()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();

        var em = ps.emission; //añadido particleSystem.emission
        var velocityOverLifetime = ps.velocityOverLifetime;

        velocityOverLifetime.enabled = true;
        em.enabled = true;
        // Local space makes the circular velocity turn with the emitter's rotation.
        velocityOverLifetime.space = ParticleSystemSimulationSpace.Local;
        // Zero start speed leaves velocityOverLifetime as the only motion, keeping the path
        // circular.
        ps.startSpeed = 0f;

        // z
        velocityOverLifetime.z = new ParticleSystem.MinMaxCurve(10, zvalue);

        // x
        AnimationCurve curvex = new AnimationCurve();

        /* Recorremos una serie de tiempos y añadimos una clave en
         * cada uno. El eje Y de la clave contiene el valor del seno 
         * para dicho tiempo */
        for (int i = 0; i < resolution; i++)
        {
            // t spans 0 to 1 inclusive; with resolution 20 the step is 1/19, so the last key sits
            // at t = 1 and closes the loop. Resolution must be at least 2.
            float t = i / (resolution - 1f);
            float sine = Mathf.Sin(t * 2f * Mathf.PI);
            curvex.AddKey(t, sine);
        }

        // The multiplier scales the ±1 curve to ±10 units per second.
        velocityOverLifetime.x = new ParticleSystem.MinMaxCurve(10, curvex);


        // y
        AnimationCurve curvey = new AnimationCurve();

        /* Recorremos una serie de tiempos y añadimos una clave en
         * cada uno. El eje Y de la clave contiene el valor del coseno 
         * para dicho tiempo */
        for (int i = 0; i < resolution; i++)
        {
            float t = i / (resolution - 1f);
            float cosine = Mathf.Cos(t * 2f * Mathf.PI);
            curvey.AddKey(t, cosine);
        }

        velocityOverLifetime.y = new ParticleSystem.MinMaxCurve(10, curvey);
    }

    void Start()
    {
        Crear_c();
    }

    void Update()
    {

    }
}
