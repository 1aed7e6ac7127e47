/*
 * Keeps a gradient, a texture size and an overwrite flag together as an asset created from the
 * menu.
 */
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu]
public class RampAsset : ScriptableObject
{
  public bool up;

  //このアセットで使うグラデーション
  public Gradient gradient = new Gradient();

  //テクスチャのサイズ
  public int size = 16;

  //グラデーションテクスチャを生成した時に、
  //既に生成済みのテクスチャがあった時に、
  //それを上書きするかどうか
  public bool overwriteExisting = true;
}
