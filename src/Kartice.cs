/*
 * Drives one memory card shown as a UI Image: a click flips it face up with an animation and a
 * slightly delayed sprite swap, and vratise flips it back and allows clicks again. The static
 * DO_NOT flag is shared by all cards, so while it is true no card reacts; each Start resets it to
 * false. skloniSe moves the card off screen.
 */
using UnityEngine;

public class Kartice : MonoBehaviour
{
    public static bool DO_NOT;
    Animator anim;
    int ukljucenaMuzika, ukljucenZvuk;

    GameObject muzika;
    [SerializeField]
    private int _cardValue;
    [SerializeField]
    private bool _initialized;
    public Sprite _cardBack;
    public Sprite _cardFace;

    public int state;
    public bool smes_da_kliknes = true;

    public int cardValue
    {
        get
        {
            return _cardValue;
        }
        set
        {
            _cardValue = value;
        }
    }
    public bool initialized
    {
        get
        {
            return _initialized;
        }
        set
        {
            _initialized = value;
        }
    }

    // Use this for initialization
    void Start () {

        anim = gameObject.GetComponent<Animator>();
        DO_NOT = false;
        muzika = GameObject.Find("Muzika");
        //pritup stateu zvuka
        ukljucenaMuzika = PlayerPrefs.GetInt("playMusic", 1);
        ukljucenZvuk = PlayerPrefs.GetInt("playSounds", 1);
    }


    /// <summary>
    /// Flips only when DO_NOT is false, this card's smes_da_kliknes is true and at most one finger
    /// touches the screen; state then becomes 1 for face up.
    /// </summary>
    public void KLIK(){
        
	        // ovaj Uslov provjerava da li je igrac mozda futtao jos jednu karticu dok je jedna veceta
		if( DO_NOT == false && smes_da_kliknes && Input.touchCount <= 1)
		{
            if (this.ukljucenZvuk == 1)
            {
                muzika.transform.FindChild("Kartica").gameObject.GetComponent<AudioSource>().Play();
            }

            anim.Play("Flip");
			// The sprite swaps 0.05 s after the flip animation begins, not at once.
			Invoke("zamenisliku", 0.05f);
			state = 1;
		}
		
	}

	public void vratise(){
		
		anim.Play("FlipBack");
		Invoke("vratisliku", 0.05f);
		state = 0;
		DO_NOT = false;
		smes_da_kliknes = true;
	}

	private void zamenisliku(){
		
		gameObject.GetComponent<UnityEngine.UI.Image>().sprite = _cardFace;
		
	}

	private void vratisliku(){
		
		gameObject.GetComponent<UnityEngine.UI.Image>().sprite = _cardBack;
		
	}

	public void skloniSe(){
		
		Vector3 temp = gameObject.transform.position;
		temp.x = 1000;
        gameObject.transform.position = temp;

	}
 
}
