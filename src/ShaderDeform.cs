/*
 * Animates the _QOffset vector on a list of materials through a sequence of timed steps.
 * ShaderDeform parses one step from text. ShaderDeformManager builds the step list for a chosen
 * group from EnvAssistResource tables and, on every MaxFrame-th ScriptLogic call, blends from the
 * previous step's vector toward the current one. ShaderDeformGlobalData holds the shared parse
 * settings and reset value. InitData must run before ScriptLogic does anything, and Release stops
 * it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ShaderDeform
{
    public ShaderDeform(string _str)
    {
        // Type : Time : -1*0*0*0  , V4Speed
        string[] tempStr = _str.Split(':');
        if (tempStr.Length == 4)
        {
            Type = int.Parse(tempStr[0]);
            Time = float.Parse(tempStr[1], CultureInfo.InvariantCulture);
            // The fourth field is the blend duration used as the Lerp divisor in
            // DeformScriptLogic.
            V4Speed = float.Parse(tempStr[3], CultureInfo.InvariantCulture);
            string[] v4Str = tempStr[2].Split('*');
            if (v4Str.Length == 4)
            {
                // While CurveLock is 1, its initial value, the parsed components are ignored and
                // every step gets CurveInit.
                if (ShaderDeformGlobalData.CurveLock == 1)
                {
                    V4 = ShaderDeformGlobalData.CurveInit;
                }
                else
                {
                    V4 = new Vector4(float.Parse(v4Str[0], CultureInfo.InvariantCulture), float.Parse(v4Str[1], CultureInfo.InvariantCulture), float.Parse(v4Str[2], CultureInfo.InvariantCulture), float.Parse(v4Str[3], CultureInfo.InvariantCulture));
                }
            }
            else
            {
                V4 = Vector4.zero;
            }
        }
        else
        {
            Type = 0;
            Time = 100;
            V4 = Vector4.zero;
            V4Speed = 0.1f;
        }
    }

    public int Type;
    public float Time;
    public Vector4 V4;
    public float V4Speed;
}

public class ShaderDeformGlobalData
{
    public static Vector4 CurveInit = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
    /// <summary>
    /// CurveEditor is 0, so this resolves to CurveInit; it is read once, when the class
    /// initializes.
    /// </summary>
    public static Vector4 Vector4Reset = CurveEditor == 1
        ? Vector4.zero
        : CurveInit;

    public static int CurveLock = 1;

    public static int MaxFrame = 5;

    private static int CurveEditor = 0;
}

public class ShaderDeformManager
{
    private static bool _flagStart = false;
    private static int _curFrame = 0;

    private static bool _useShaderDeform = true;
    private static List<Material> _materialList = null;


    private static List<ShaderDeform> _shaderDeformList = new List<ShaderDeform>();

    private static float _curShaderTime = 0.0f;
    private static float _maxShaderTime = 0.0f;
    private static Vector4 _curShaderV4;
    private static Vector4 _oldShaderV4;
    private static int _targetShaderId = 0;
    private static int _targetShaderType = 0;
    private static Vector4 _targetShaderV4;
    private static float _targetShaderTime;
    private static Vector4 _vector4Reset = ShaderDeformGlobalData.Vector4Reset;

    public static void InitData(int selectId, List<Material> materialList)
    {
        _flagStart = false;
        _curShaderTime = 0.0f;
        _maxShaderTime = 0.0f;
        _curFrame = 0;
        _targetShaderId = 0;
        _curShaderV4 = _vector4Reset;
        _shaderDeformList.Clear();
        // _flagStart is set even when no steps load; DeformScriptLogic then returns on
        // _useShaderDeform.
        InitShaderDeformData(selectId, materialList);
        _flagStart = true;
    }

    private static void InitShaderDeformData(int selectId, List<Material> materialList)
    {
        _useShaderDeform = false;

        // The material list is kept from the first call only; later calls with another list do not
        // replace it.
        if (_materialList == null)
        {
            _materialList = materialList;
        }

        if (EnvAssistResource.ShaderDeformGroup.ContainsKey("" + selectId) == false)
        {
            return;
        }

        EnvShaderDeformGroupData tempData = EnvAssistResource.ShaderDeformGroup["" + selectId];
        // Slots are split by '|' and alternatives by '*', with one alternative picked per slot:
        // "1*2|3" yields 1 or 2, then 3. Unknown IDs add no steps.
        string[] tempArrayStr = tempData.ScriptData.Split('|');
        List<string> tempStringId = new List<string>();
        foreach (string tempStr in tempArrayStr)
        {
            string[] slotIds = tempStr.Split('*');
            int randomValue = UnityEngine.Random.Range(0, slotIds.Length);
            tempStringId.Add(slotIds[randomValue]);
        }

        foreach (string tempStr in tempStringId)
        {
            if (EnvAssistResource.ShaderDeformId.ContainsKey("" + tempStr))
            {
                EnvShaderDeformIDData idData = EnvAssistResource.ShaderDeformId[tempStr];
                string[] stepStrs = idData.ScriptData.Split('|');
                foreach (string stepStr in stepStrs)
                {
                    _shaderDeformList.Add(new ShaderDeform(stepStr));
                }
            }
        }

        if (_shaderDeformList != null && _shaderDeformList.Count > 0 && _materialList != null)
        {
            _useShaderDeform = true;
        }
    }

    public static void ScriptLogic(int state)
    {
        if (_flagStart == false)
        {
            return;
        }

        // Bit 8 of state (value 256) pauses the deform, and paused calls do not advance the frame
        // count.
        if ((state >> 8 & 1) == 1)
        {
            return;
        }

        _curFrame++;
        if (_curFrame < ShaderDeformGlobalData.MaxFrame)
        {
            return;
        }

        _curFrame = 0;
        DeformScriptLogic();

    }

    private static void DeformScriptLogic()
    {
        if (_useShaderDeform == false)
        {
            return;
        }

        // Both times start at 0, so the first run advances at once: step 0 supplies only the start
        // vector, and blending heads toward step 1, or step 0 again if there is only one.
        if (_curShaderTime >= _maxShaderTime)
        {
            _curShaderTime = 0.0f;

            _oldShaderV4 = _shaderDeformList[_targetShaderId].V4;

            _targetShaderId++;
            if (_targetShaderId >= _shaderDeformList.Count)
            {
                _targetShaderId = 0;
            }

            ShaderDeform tempData = _shaderDeformList[_targetShaderId];
            _maxShaderTime = tempData.Time;
            _targetShaderType = tempData.Type;
            _targetShaderTime = tempData.V4Speed;
            _targetShaderV4 = tempData.V4;
        }
        else
        {
            // Only one frame's delta is added per MaxFrame ScriptLogic calls, so step time runs
            // slower than those calls' real time.
            _curShaderTime += Time.deltaTime;

            if (_targetShaderType == 0)
            {
                // Vector4.Lerp clamps t at 1, so the vector holds the target once V4Speed of step
                // time has passed, until Time ends the step; other step types only advance time.
                _curShaderV4 = Vector4.Lerp(_oldShaderV4, _targetShaderV4, _curShaderTime / _targetShaderTime);

                if (_materialList != null)
                {
                    foreach (Material cMat in _materialList)
                    {
                        cMat.SetVector("_QOffset", _curShaderV4);
                    }
                }
            }
        }
    }

    public static void ResetData()
    {
        if (_materialList != null)
        {
            foreach (Material cMat in _materialList)
            {
                // Puts the materials back to the reset vector; step state is untouched.
                cMat.SetVector("_QOffset", _vector4Reset);
            }
        }
    }

    public static void Release()
    {
        // Only stops ScriptLogic; materials keep their last offset until ResetData.
        _flagStart = false;
    }
}
