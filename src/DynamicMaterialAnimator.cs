/*
 * Drives one DynamicMaterial from Update using two independent states. The flash state (delay
 * left, phase, flashes done) is reset by ResetBrightnessAnimation, which OnEnable calls. The shine
 * has its own phase, where -1 means idle. Finish stops the flashes, zeroes brightness and
 * dispatches the signal; a negative repeat count never reaches it. The DynamicMaterial is found,
 * or added, on first use.
 */
using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// Flashes the object's DynamicMaterial: after _FirstDelayBrightness seconds the brightness rises
/// and falls back (one flash at _SpeedBrightness flashes per second), _RepeatsBrightness times
/// (negative: without end), then SIGNAL_COMPLTED is dispatched. A shine of _ColorShiny sweeps
/// once over the object after ResetShinyAnimation. Runs while enabled; enabling restarts the
/// flashes, disabling clears the effect.
/// </summary>
public class DynamicMaterialAnimator : MonoBehaviour
{
    public float _FirstDelayBrightness;
    public float _SpeedBrightness = 1f;
    public int _RepeatsBrightness = 1;
    public Color _ColorShiny = Color.white;

    public Signal SIGNAL_COMPLTED = new Signal();

    private const float SHINY_DURATION = 1f;

    private DynamicMaterial m_DynamicMaterial;
    private float m_Delay;
    private float m_Phase;
    private int m_FlashesDone;
    private bool m_BrightnessRunning;
    private float m_ShinyPhase = -1f;

    private DynamicMaterial Material
    {
        get
        {
            if (m_DynamicMaterial == null)
            {
                m_DynamicMaterial = GetComponent<DynamicMaterial>();
                if (m_DynamicMaterial == null)
                {
                    m_DynamicMaterial = gameObject.AddComponent<DynamicMaterial>();
                }
            }
            return m_DynamicMaterial;
        }
    }

    private void OnEnable()
    {
        ResetBrightnessAnimation();
    }

    private void OnDisable()
    {
        m_BrightnessRunning = false;
        m_ShinyPhase = -1f;
        Material.SetBrightness(0);
        Material.GetMaterial().SetFloat("_ShinyPosition", -1f);
    }

    public void ResetBrightnessAnimation()
    {
        // The delay is only waited before the first flash; later flashes follow with no gap.
        m_Delay = _FirstDelayBrightness;
        m_Phase = 0;
        m_FlashesDone = 0;
        m_BrightnessRunning = true;
        Material.SetBrightness(0);
    }

    public void ResetShinyAnimation()
    {
        m_ShinyPhase = 0;
        Material.GetMaterial().SetColor("_ShinyColor", _ColorShiny);
    }

    private void Update()
    {
        if (m_BrightnessRunning)
        {
            UpdateBrightness(Time.deltaTime);
        }

        if (m_ShinyPhase >= 0)
        {
            m_ShinyPhase += Time.deltaTime / SHINY_DURATION;
            if (m_ShinyPhase >= 1)
            {
                // A finished sweep writes -1, which moves the shine off the object.
                m_ShinyPhase = -1f;
            }
            Material.GetMaterial().SetFloat("_ShinyPosition", m_ShinyPhase);
        }
    }

    private void UpdateBrightness(float deltaTime)
    {
        // This check comes before the delay, so _RepeatsBrightness 0 finishes on the first update.
        if (_RepeatsBrightness >= 0 && m_FlashesDone >= _RepeatsBrightness)
        {
            Finish();
            return;
        }

        // Time left over when the delay runs out is dropped, and flashing starts on the next
        // frame.
        if (m_Delay > 0)
        {
            m_Delay -= deltaTime;
            return;
        }

        // Example: _SpeedBrightness 2 at 30 fps adds about 0.067 per frame, so one flash lasts 15
        // frames.
        m_Phase += deltaTime * _SpeedBrightness;
        if (m_Phase >= 1)
        {
            m_Phase = 0;
            m_FlashesDone++;
            Material.SetBrightness(0);
            if (_RepeatsBrightness >= 0 && m_FlashesDone >= _RepeatsBrightness)
            {
                Finish();
            }
            return;
        }
        // sin(phase·π) peaks at 1 when the phase is 0.5.
        Material.SetBrightness(Mathf.Sin(m_Phase * Mathf.PI));
    }

    private void Finish()
    {
        // Brightness is zeroed before the dispatch, so listeners see the plain colors.
        m_BrightnessRunning = false;
        Material.SetBrightness(0);
        SIGNAL_COMPLTED.Dispatch();
    }
}
