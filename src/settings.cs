/*
 * Drives the pause screen and options panel from the keyboard, and stores the volume and
 * fullscreen choices. Each frame Update fades between the two music tracks using the static paused
 * flag and handles Escape to pause or resume. It then reads X, the arrow keys and left/right
 * volume, either in the in-game pause (main and options pages) or in the title menu's options when
 * inMenu and menu.optionsActive are set. Finally it wraps optionID into 1 to 3, moves the selector
 * and rewrites the labels. Volume goes through PlayerPrefs to AudioListener, and pauseCooldown
 * stops one press acting twice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class settings : MonoBehaviour
{
    public bool inMenu;
    public bool fpsToggle;
    public GameObject fps;
    public GameObject pause;
    public GameObject main;
    public GameObject options;
    public GameObject scene;
    public GameObject particles;
    public GameObject optionsObj;
    /// <summary>
    /// Static, so all instances share it and it keeps its value across scene loads.
    /// </summary>
    public static bool paused;
    public static bool canPause;
    /// <summary>
    /// Seconds left before Escape or a fullscreen toggle is accepted again; Update counts it down
    /// by Time.deltaTime.
    /// </summary>
    public float pauseCooldown;
    /// <summary>
    /// Volume from 0 to 1 in 0.1 steps, mirrored in the VolumeValue PlayerPrefs key and in
    /// AudioListener.volume.
    /// </summary>
    public float audioVOL;
    /// <summary>
    /// Selected row, 1 to 3 from top to bottom; the arrow keys can push it to 0 or 4 until the wrap
    /// later in Update.
    /// </summary>
    public int optionID;
    public RectTransform selectObj;
    public AudioSource pressSfx;
    public AudioSource selectSfx;
    public AudioSource music;
    public AudioSource pauseMusic;
    public AudioSource openSfx;
    public TMPro.TMP_Text audioText;
    public TMPro.TMP_Text fullscreenText;
    public TMPro.TMP_Text keyInstruction;
    public bool fullscreenTog;
    void Start()
    {
        music.Play();
        // Outside the menu the pause track starts along with the music; Update then mutes one or
        // the other each frame.
        if(inMenu == false){
            pauseMusic.Play();
        }
        scene.SetActive(true);
        particles.SetActive(true);
        canPause = true;
        optionID = 1;
        fpsToggle = false;
        // vSync is switched off because Unity ignores targetFrameRate while vSync is on.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;  
        // The first run stores full volume; without the key, GetFloat in LoadVolume would return 0
        // and the game would start muted.
        if(PlayerPrefs.HasKey("VolumeValue"))
        {
            PlayerPrefs.GetFloat("VolumeValue");
        }
        else
        {
            PlayerPrefs.SetFloat("VolumeValue", 1);
            
        }
        LoadVolume();
        fullscreenTog = Screen.fullScreen;
    }
    void Update()
    {
        // Both tracks keep playing; pausing only swaps which one is heard at 0.666.
        if(paused){
            music.volume = 0;
            pauseMusic.volume = 0.666f;
        }
        else{
            music.volume = 0.666f;
            pauseMusic.volume = 0;
        }
        if(Input.GetKeyDown(KeyCode.F9)){
            toggle();
        }
        //ENABLE / DISABLE
        if(fpsToggle)
        {
            fps.SetActive(true);
        }
        else
        {
            fps.SetActive(false);
        }
        //PAUSE
        if(pauseCooldown > 0){
            pauseCooldown -= 1 * Time.deltaTime;
        }
        if(Input.GetKeyDown(KeyCode.Escape) && canPause == true && pauseCooldown <= 0 && inMenu == false){
            if(paused == false){
                // Opening the pause screen always returns to the main page with the first row
                // selected.
                optionID = 1;
                main.SetActive(true);
                options.SetActive(false);
                openSfx.Play();
                scene.SetActive(false);
                particles.SetActive(false);
                pause.SetActive(true);
                paused = true;
                pauseCooldown = 0.1f;
                keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
            }
            else{
                pressSfx.Play();
                scene.SetActive(true);
                particles.SetActive(true);
                pause.SetActive(false);
                paused = false;
                pauseCooldown = 0.1f;
                keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
            }
        }
        if(paused && inMenu == false){
            if(Input.GetKeyDown(KeyCode.X)){
                if(optionID == 1 && main.active == true){
                    Resume();
                }
                if(optionID == 2){
                    if(main.active == true){
                        pressSfx.Play();
                        options.SetActive(true);
                        main.SetActive(false);
                        optionID = 1;
                        // The short cooldown stops this same X press, which falls through to the
                        // options check below, from also toggling fullscreen.
                        pauseCooldown = 0.05f;
                    }
                    if(options.active == true && pauseCooldown <= 0){
                     pressSfx.Play();
                     if(fullscreenTog){
                            fullscreenTog = false;
                            pauseCooldown = 0.05f;
                            ApplyScreen();
                        }
                        else{
                            fullscreenTog = true;
                            pauseCooldown = 0.05f;
                            ApplyScreen();
                        }
                    }
                }
                // Row 3 is Exit on the main page and Back on the options page.
                if(optionID == 3){
                    if(main.active == true){
                        Exit();
                    }
                    if(options.active == true){
                        pressSfx.Play();
                        main.SetActive(true);
                        options.SetActive(false);
                        optionID = 1;
                    }
                }
            }
            if(Input.GetKeyDown(KeyCode.DownArrow)){
                optionID++;
                selectSfx.Play();
                keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
            }
            if(Input.GetKeyDown(KeyCode.UpArrow)){
                optionID--;
                selectSfx.Play();
                keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
            }
        // Left/right change the volume only on the options page's first row; the > 0 and < 1
        // checks stop stepping at the ends.
        if(optionID == 1 && options.active == true){
        if(Input.GetKeyDown(KeyCode.LeftArrow) && audioVOL > 0){
            audioVOL -= 0.1f;
            pressSfx.Play();
            SaveVolume();
        }
        if(Input.GetKeyDown(KeyCode.RightArrow) && audioVOL < 1){
            audioVOL += 0.1f;
            pressSfx.Play();
            SaveVolume();
        }
        }
        }
        // Title-menu copy of the options page: the same rows, but Back passes control to the
        // menu's static flags and hides optionsObj.
        if(inMenu && menu.optionsActive){
            if(Input.GetKeyDown(KeyCode.X)){
                if(optionID == 2 && pauseCooldown <= 0){
                    pressSfx.Play();
                    if(fullscreenTog){
                        fullscreenTog = false;
                        pauseCooldown = 0.05f;
                        ApplyScreen();
                    }
                    else{
                        fullscreenTog = true;
                        pauseCooldown = 0.05f;
                        ApplyScreen();
                    }
                }
                if(optionID == 3){
                    pressSfx.Play();
                    optionID = 1;
                    menu.optionsActive = false;
                    menu.menuActive = true;
                    menu.otherOptionsActive = false;
                    optionsObj.SetActive(false);
                }
            }
            if(Input.GetKeyDown(KeyCode.DownArrow)){
                optionID++;
                selectSfx.Play();
                keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
            }
            if(Input.GetKeyDown(KeyCode.UpArrow)){
                optionID--;
                selectSfx.Play();
                keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
            }
        if(optionID == 1){
        if(Input.GetKeyDown(KeyCode.LeftArrow) && audioVOL > 0){
            audioVOL -= 0.1f;
            pressSfx.Play();
            SaveVolume();
        }
        if(Input.GetKeyDown(KeyCode.RightArrow) && audioVOL < 1){
            audioVOL += 0.1f;
            pressSfx.Play();
            SaveVolume();
        }
        }
        }
        // The wrap runs after both input branches, so Up from row 1 gives 0, which becomes 3 in
        // the same frame, and Down from 3 gives 4, which becomes 1.
        if(optionID == 4){
            optionID = 1;
        }
        if(optionID == 0){
            optionID = 3;
        }
        if(optionID == 1){
            // Selector y-positions 132, 6 and -121 match rows 1, 2 and 3.
            selectObj.anchoredPosition = new Vector3(-140, 132, 0);
            if(options.active){
            keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION    LEFT/RIGHT - SET VOLUME";
            }
        }
        if(optionID == 2){
            selectObj.anchoredPosition = new Vector3(-140, 6, 0);
            if(options.active){
            keyInstruction.text = "X - TOGGLE    UP/DOWN - NEXT OPTION";
            }
        }
        if(optionID == 3){
            selectObj.anchoredPosition = new Vector3(-140, -121, 0);
        }
        // Labels are tested from highest to lowest, so the last true test wins. Thresholds sit
        // just under each tenth to absorb float drift from repeated 0.1 steps: two steps down from
        // 1 give about 0.8, which is under 0.89 but not under 0.79, so the label reads 80 %.
        if(audioVOL < 1){
            audioText.text = "Audio..........90 %";
        }
        else{
            audioText.text = "Audio.........100 %";
        }
        if(audioVOL < 0.89f){
            audioText.text = "Audio..........80 %";
        }
        if(audioVOL < 0.79f){
            audioText.text = "Audio..........70 %";
        }
        if(audioVOL < 0.69f){
            audioText.text = "Audio..........60 %";
        }
        if(audioVOL < 0.59f){
            audioText.text = "Audio..........50 %";
        }
        if(audioVOL < 0.49f){
            audioText.text = "Audio..........40 %";
        }
        if(audioVOL < 0.39f){
            audioText.text = "Audio..........30 %";
        }
        if(audioVOL < 0.29f){
            audioText.text = "Audio..........20 %";
        }
        if(audioVOL < 0.19f){
            audioText.text = "Audio..........10 %";
        }
        if(audioVOL < 0.09f){
            audioText.text = "Audio...........0 %";
        }
        if(fullscreenTog){
            fullscreenText.text = "Fullscreen....YES";
        }
        else{
            fullscreenText.text = "Fullscreen....NO";
        }
    }
    /// <summary>
    /// Flips the FPS display; Update applies it each frame by enabling or disabling fps.
    /// </summary>
    void toggle(){
        if(fpsToggle == false){
            fpsToggle = true;
        }
        else if(fpsToggle){
            fpsToggle = false;
        }
    }
    /// <summary>
    /// Matches the Escape resume, including the 0.1 s cooldown, so a pause via Escape cannot follow
    /// instantly after choosing Resume.
    /// </summary>
    public void Resume(){
        pressSfx.Play();
        pause.SetActive(false);
        scene.SetActive(true);
        particles.SetActive(true);
        paused = false;
        pauseCooldown = 0.1f;
        keyInstruction.text = "X - SELECT    UP/DOWN - NEXT OPTION";
    }
    public void Exit(){
        // paused is static and survives the scene load; clearing it first keeps the menu's Update
        // from muting the music.
        paused = false;
        SceneManager.LoadScene("menu");
    }
    /// <summary>
    /// Writes the value and then reloads it, so audioVOL and AudioListener.volume both take the
    /// stored value.
    /// </summary>
    public void SaveVolume(){
        PlayerPrefs.SetFloat("VolumeValue", audioVOL);
        LoadVolume();
    }
    /// <summary>
    /// AudioListener.volume scales every sound in the game, not only these sources.
    /// </summary>
    void LoadVolume()
    {
        float vlm = PlayerPrefs.GetFloat("VolumeValue");
        audioVOL = vlm;
        AudioListener.volume = vlm;
    }
    /// <summary>
    /// Picks 1920x1080 when the toggle is on and 1280x720 when it is off, then sets
    /// Screen.fullScreen from the toggle.
    /// </summary>
    public void ApplyScreen()
    {
        if(fullscreenTog){
            Screen.SetResolution(1920, 1080, true);
        }
        else{
            Screen.SetResolution(1280, 720, true);
        }
        Screen.fullScreen = fullscreenTog;
    }
}
