/*
 * Keeps a stamina count that refills by 1 per real minute up to 150, saved as "stamina" together
 * with a UTC timestamp "TimeStamina". Awake and a resume from pause both credit the whole minutes
 * passed since the timestamp, while Update adds one point every 60 unscaled seconds and moves the
 * timestamp. changeStamina is where the count is changed, saved and shown.
 */
using System;
using UnityEngine;

public class StaminaControl : MonoBehaviour
{

    public static StaminaControl Instance;
    /// <summary>
    /// Unscaled time at which the next point is added.
    /// </summary>
    public float CurrentTime;

    float NextTime;

    public int Stamina;

    void Awake()
    {
        Instance = this;
        if (PlayerPrefs.HasKey("TimeStamina"))
        {
            Stamina = Convert.ToInt32( PlayerPrefs.GetFloat("stamina"));
            DateTime date1 = Convert.ToDateTime(PlayerPrefs.GetString("TimeStamina"));
            // Example: 7 min 25 s since the timestamp adds 7, schedules the next point in 35 s,
            // and moves the timestamp to 25 s before now so the partial minute carries over. The
            // timestamp is written with DateTime.ToString and read with Convert.ToDateTime, both
            // culture-dependent.
            TimeSpan ts = DateTime.UtcNow.Subtract(date1);
            changeStamina((int)ts.TotalMinutes);
            CurrentTime = Time.unscaledTime + 60 - ts.Seconds;
            PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.Subtract(new TimeSpan(0, 0, ts.Seconds)).ToString());
        }
        else
        {
            PlayerPrefs.SetString("TimeStamina", System.DateTime.UtcNow.ToString());
            // First run starts full at 150.
            Stamina = 150;
            PlayerPrefs.SetFloat("stamina", 150);

            CurrentTime = Time.unscaledTime + 60;
        }
    }

    void Start()
    {

    }


    void Update()
    {
        // Unscaled time keeps the refill running when the time scale changes.
        if (CurrentTime <= Time.unscaledTime)
        {
            CurrentTime = Time.unscaledTime + 60;
            changeStamina(1);
            PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.ToString());
        }
    }

	void OnApplicationPause(bool pause)
	{
		// Runs only on resume, repeating the Awake catch-up so time spent in the background is
		// credited.
		if (!pause)
        {
			if (PlayerPrefs.HasKey("TimeStamina"))
			{
				Stamina = Convert.ToInt32(PlayerPrefs.GetFloat("stamina"));
				DateTime date1 = Convert.ToDateTime(PlayerPrefs.GetString("TimeStamina"));
				TimeSpan ts = DateTime.UtcNow.Subtract(date1);
				changeStamina((int)ts.TotalMinutes);
				CurrentTime = Time.unscaledTime + 60 - ts.Seconds;
				PlayerPrefs.SetString("TimeStamina", DateTime.UtcNow.Subtract(new TimeSpan(0, 0, ts.Seconds)).ToString());
			}
			else
			{
				PlayerPrefs.SetString("TimeStamina", System.DateTime.UtcNow.ToString());
				Stamina = 150;
				PlayerPrefs.SetFloat("stamina", 150);

				CurrentTime = Time.unscaledTime + 60;
			}
		}
    }

    public void changeStamina(int value,bool clamp = false)
    {
        if (!clamp)
        {
            // Without clamp, gains apply only while Stamina is at most 150 and are capped there:
            // 148+5 gives 150, and at 160 a gain does nothing. Costs subtract with no lower bound.
            // With clamp set, value is added raw, so 140+50 gives 190.
            if (Stamina <= 150 && value > 0)
            {
				Stamina = Mathf.Clamp(Stamina + value, 0, 150);
			}
            else if(value < 0)
            {
                Stamina = Stamina + value;
            }
        }
        else
        {
            Stamina =Stamina + value;
        }
		PlayerPrefs.SetFloat("stamina", Stamina);
        // MenuControl may not exist yet when Awake runs, so its display is updated only when
        // present.
        if (MenuControl.Instance != null)
        {
            MenuControl.Instance.Stamina = Stamina;
        }
    }

    public bool CheckStamina(int value)
    {
        // value <= Stamina passes, so needing 10 with 10 left succeeds.
        if (value > Stamina)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
