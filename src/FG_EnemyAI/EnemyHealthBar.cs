/*
 * Each frame, sets the bar image's fill to the boss's health divided by its max health, so the bar
 * shrinks as health falls.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FG_EnemyAI
{ 
    public class EnemyHealthBar : MonoBehaviour
    {
        [SerializeField] private Image healthBar;
        private float fill;
        public BossAI ai;

        // Update is called once per frame
        void Update()
        {
            UpdateHealthBar();
        }

        public void UpdateHealthBar()
        {
            fill = ai.health / ai.maxHealth;
            healthBar.fillAmount = fill;
        }
    }

}
