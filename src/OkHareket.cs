/*
 * Moves a spawned projectile one unit along its own forward axis per physics step and destroys it
 * once its x passes 30. Any collider tagged "dusman" that it enters loses okSaldiriGucu from its
 * savunmaGucu.
 */
using UnityEngine;

public class OkHareket : MonoBehaviour
{
    private Transform okYaySldAna;
    public Transform okAtesi;
    private Transform _transform;
    public Transform okcuMesh;
    private int okSaldiriGucu;
    private int okMenzil;

    void Start()
    {

        // The stored value is shifted down by one, so a stored 1 reads index 0 of
        // Setting.okSaldiriGucu.
        int okcuTipi = PlayerPrefs.GetInt("OkcuAcik") - 1;
        okSaldiriGucu = Setting.okSaldiriGucu[okcuTipi];

        _transform = transform;

    }

    void FixedUpdate()
    {
        _transform.Translate(Vector3.forward);
        if (transform.position.x > 30)
        {
            Destroy(gameObject);

        }
    }

    void OnTriggerEnter(Collider carpan)
    {

        if (carpan.tag == "dusman")
            carpan.transform.GetComponent<DU_AI>().savunmaGucu -= okSaldiriGucu;
    }
}
