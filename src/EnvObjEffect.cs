/*
 * Hides an effect object after MaxEffectTime seconds and hands it back to the effect pool when one
 * exists; OnEnable restarts the timer on reuse.
 */
using UnityEngine;

public class EnvObjEffect : MonoBehaviour
{
    public float MaxEffectTime = 1.0f;
    private float _curEffectTime = 0.0f;

    private void OnEnable()
    {
        _curEffectTime = 0.0f;
    }

    private void Update()
    {
        _curEffectTime += Time.deltaTime;
        if (_curEffectTime > MaxEffectTime)
        {
            _curEffectTime = 0.0f;

            gameObject.SetActive(false);

            if (EnvSpawnDic.GetEffectInstance() != null)
            {
                EnvSpawnDic.GetEffectInstance().DespawnEffect(this.gameObject);
            }
        }
    }
}
