/*
 * Tracks one quest as a progress counter toward a required value, identified by a string key.
 * Progress only grows through AumentaStato, and Completato stores its answer in completo.
 */
using UnityEngine;

public class Quest : MonoBehaviour
{

    private string description;
    private string key;
    private int statoAttuale;
    private int statoRichiesto;
    private bool completo;

    public Quest(string description, string key, int statoAttuale, int statoRichiesto)
    {
        this.description = description;
        this.key = key;
        this.statoAttuale = statoAttuale;
        this.statoRichiesto = statoRichiesto;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public virtual bool KeyVerification(string key)
    {
        return this.key == key;
    }

    public virtual void AumentaStato(int i)
    {
        statoAttuale += i;
    }

    public virtual bool Completato()
    {
        completo = Stato();
        return completo;
    }

    /// <summary>
    /// The required value counts as reached, so with statoRichiesto 5 a statoAttuale of 5 or 6 is
    /// complete and 4 is not.
    /// </summary>
    public virtual bool Stato()
    {
        return statoAttuale >= statoRichiesto;
    }

    public string GetKeyQuest()
    {
        return key;
    }

    public int GetStatoAttuale()
    {
        return statoAttuale;
    }

    public int GetStatoRichiesto()
    {
        return statoRichiesto;
    }
}
