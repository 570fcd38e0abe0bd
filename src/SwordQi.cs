/*
 * An enemy slash that touches the Player-tagged object is either parried, when that CombatUnit is
 * invincible, or deals damge and stops the player.
 */
using UnityEngine;

public class SwordQi : MonoBehaviour
{
    public float damge;
    public AudioSource audioSource;
    public AudioClip clip;
    public Animator animator;
    public ParticleSystem particles;
    private 切换角色 QJ;

    // Start is called before the first frame update
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        QJ= GameObject.FindGameObjectWithTag("Player").GetComponent<切换角色>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag== "Player")
        {
            CombatUnit hp = collision.gameObject.GetComponent<CombatUnit>();
            // Parry path: brief slow motion on the player, a sound, particles, trigger T, camera
            // shake, and 0.5 added to the ring of the CharacterCombat at activeIndex in 队伍; the
            // return skips the damage.
            if(hp.IsInvincible==true)
            {
                hp.StartCoroutine(hp.zanting());

                audioSource.PlayOneShot(clip);
                Instantiate(particles,transform.position,transform.rotation);
                animator.SetTrigger("T");

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Cinemachine.CinemachineImpulseSource>().GenerateImpulse();
                QJ.队伍[QJ.activeIndex].GetComponent<CharacterCombat>().JiaHuan(0.5f);
                return;
            }
            hp.GetHurt(damge);
            // Zeroing velocity after the hit cancels the player's current motion.
            hp.Body.velocity=Vector2.zero;
        }
    }
}
