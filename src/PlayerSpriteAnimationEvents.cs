/*
 * Relays animation events from the sprite child to the parent player object's Shoot and
 * ElectricMagic methods through SendMessage.
 */
using UnityEngine;

public class PlayerSpriteAnimationEvents : MonoBehaviour
{

    public void SendShootMessage()
    {
        transform.parent.SendMessage("Shoot");
    }

    public void SendElectricMagicMessage()
    {
        transform.parent.SendMessage("ElectricMagic");
    }
}
