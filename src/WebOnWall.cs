/*
 * Holds a ragdoll part to a wall with a HingeJoint2D for m_time seconds, then fades away. Init
 * must run before the first Update, since Update reads the part and particles it sets. Init adds
 * the part to the ragdoll's inWebOnWall count, and to inWebOnRoof when rotated to 270, and the
 * release step takes those counts back exactly once. A broken joint or a part no longer inWeb ends
 * the timer early.
 */
using UnityEngine;

public class WebOnWall : MonoBehaviour {

    public float m_time = 3f;
    private HingeJoint2D m_joint;
    private RagdollPart m_part;
    private bool m_jointReleased = false;
    private SpriteRenderer m_sprt;
    private ParticleSystem m_particles;
    private bool m_particlesShown;
    private bool m_onRoof;
	
    public void Init(RagdollPart part)
    {
        m_joint = GetComponent<HingeJoint2D>();
        m_joint.connectedBody = part.GetComponent<Rigidbody2D>();
        m_sprt = transform.Find("art").GetComponent<SpriteRenderer>();
        part.connectedToWallByWeb = true;
        m_part = part;

        m_particles = transform.Find("particles").GetComponent<ParticleSystem>();
        m_particles.gameObject.SetActive(false);
        part.GetRagdoll().inWebOnWall++;

        if (transform.eulerAngles.z == 270)
        {
            m_onRoof = true;
            part.GetRagdoll().inWebOnRoof++;
        }

        SoundManager.PlayWebOnWallStick();
    }


	// Update is called once per frame
	void Update () 
    {
        if (m_joint == null)
        {
            // A joint destroyed elsewhere forces release; the particles are unparented so they
            // outlive this object.
            m_time = -1f;
            if (!m_particlesShown)
            {
                m_particlesShown = true;
                m_particles.gameObject.SetActive(true);
                m_particles.gameObject.transform.parent = null;

                if (m_part.lastDamageType == (int)WeaponType.FIRE)
                {
                    Achievement203.Progress();
                }

                SoundManager.PlayWebOnWallBroke(0.4f);
            }
        }

        if (!m_part.inWeb)
        {
            m_time = -1f;
        }

        m_time -= Time.deltaTime;
        if (m_time < 0)
        {
            // The flag keeps the ragdoll counters from being decremented again on later frames of
            // the fade.
            if (!m_jointReleased)
            {
                m_jointReleased = true;
                Destroy(m_joint);
                m_part.GetRagdoll().inWebOnWall--;

                if (m_onRoof)
                {
                    m_part.GetRagdoll().inWebOnRoof--;
                }
            }
            // Alpha drops 4 per second, so a fully opaque strand vanishes in about 0.25 s before
            // the object is destroyed.
            m_sprt.color = new Color(m_sprt.color.r, m_sprt.color.g, m_sprt.color.b, m_sprt.color.a - Time.deltaTime * 4f);
            if (m_sprt.color.a <= 0)
            {
                m_part.connectedToWallByWeb = false;
                Destroy(gameObject);
            }
        }
	}
}
