// Stand-in for the shooter framework of the gameplay scene (namespace CoverShooter): the
// components that the game hands the spawned player to, holding what it sets.
using UnityEngine;

namespace CoverShooter
{
    public class CharacterMotor : MonoBehaviour
    {
    }

    public class Actor : MonoBehaviour
    {
        public bool IsAlive = true;
    }

    public class CharacterHealth : MonoBehaviour
    {
        public float Health = 100;
        public float MaxHealth = 100;

        /// <summary>Puts the character's health back to full.</summary>
        public void RespawnPlayer() => Health = MaxHealth;
    }

    public class ThirdPersonCamera : MonoBehaviour
    {
        public CharacterMotor Target;
    }

    public class ActorHUD : MonoBehaviour
    {
        public Actor Player;
    }

    public class HealthBar : MonoBehaviour
    {
        public GameObject Target;
    }
}
