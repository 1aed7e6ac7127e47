using UnityEngine;

/// <summary>
/// Holds one shared flag telling whether a wishlist object currently exists.
/// </summary>
public class wishlistChecker : MonoBehaviour
{
    public bool itemWishlisted;
}
