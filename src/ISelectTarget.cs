/*
 * Receives the index of a chosen target through SelectTargetID.
 */
using UnityEngine;

public interface ISelectTarget
{
    void SelectTargetID(int index);
}
