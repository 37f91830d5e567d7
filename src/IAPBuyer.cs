using UnityEngine;

public class IAPBuyer : MonoBehaviour
{
}
