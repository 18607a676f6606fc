/*
 * Pairs a sprite renderer with its sorting order in its layer.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class SawSpriteLayerInfo
{
    public SpriteRenderer sprite;
    public int orderInLayer;
}
