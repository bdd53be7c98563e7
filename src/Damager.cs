/*
 * While this object's collider keeps touching one on a different layer, it sends that object a
 * hurt action of damageStrength with zero force on every physics step.
 */
using UnityEngine;
using Framework;
using Project;

public class Damager : CoreBehaviour
{
    public float damageStrength = 0.1f;

    protected override void CoreAwake()
    {

    }

    protected override void CoreUpdate()
    {

    }

    protected void OnCollisionStay(Collision collision)
    {
        if (collision.collider.gameObject.layer != gameObject.layer)
        {
            collision.collider.gameObject.Interact(new Health.HurtAction(damageStrength, Vector3.zero));
        }
    }
}
