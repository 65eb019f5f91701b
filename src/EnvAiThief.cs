/*
 * Moves a prop forward after it becomes visible, spawning a generated prop at its position at a
 * fixed interval and recycling itself once it has gone far enough.
 */
using UnityEngine;

public class EnvAiThief : EnvAiBase
{
    public bool UseMove = false;
    public float SpeedMul = 1.0f;
    public float DisappearDistance = 200;
    public string GeneratorID = string.Empty;
    public float MaxGeneratorTime = 0.5f;
    private float curGeneratorTime = 0.0f;

    private Vector3 _startPos;
    private bool _beginFlag = false;
    private bool _checkMove = true;

    public override void InitIt()
    {
        base.InitIt();
        _beginFlag = false;
        curGeneratorTime = 0.0f;
    }

    public override void VisibleBegine()
    {
        base.VisibleBegine();
        _beginFlag = true;
        _startPos = transform.position;
    }


    public override void Update()
    {
        base.Update();

        if (_beginFlag && UseMove && _checkMove)
        {
            // Speed is the TargetSpeed pushed through UpdateLogic times SpeedMul, along the local
            // forward axis.
            transform.Translate(Vector3.forward * TargetSpeed * SpeedMul * Time.deltaTime);

            curGeneratorTime += Time.deltaTime;
            // With 0.5, a prop is spawned on the first frame after 0.5 seconds; the excess time is
            // dropped.
            if (curGeneratorTime > MaxGeneratorTime)
            {
                curGeneratorTime = 0.0f;

                EnvSection.CreateProp(GeneratorID, transform.position);
            }


            // Only z travel since VisibleBegine counts.
            if (transform.position.z - _startPos.z > DisappearDistance)
            {
                EnvSection.PropRecycle(this.gameObject);
            }
        }
    }
}
