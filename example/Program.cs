// The start: builds in code the scene that Unity would load, then plays one frame for each line of standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.Events;

public static class Program {
    /// <summary>
    /// Set by Build and read by Read, whose "anim" command sends the named method to the Canvas
    /// object's components.
    /// </summary>
    static GameObject canvas;

    public static void Main() => Run(Console.In);

    public static void Run(TextReader input) {
        // Invariant culture makes float.Parse accept "0.5" and makes the printed positions use a
        // dot, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Func<string> status = Build();
        // The quit flag is tested before ReadLine, so once it is set during a frame, no further
        // line is read or played.
        for (string line; !Application.quit && (line = input.ReadLine()) != null;) {
            // Read fills Input for this frame only, because Engine.Frame clears the mouse, buttons
            // and keys at its end; the status line is printed after each frame.
            Engine.Frame(Read(line));
            Console.WriteLine(status());
        }
    }

    /// <summary>
    /// One line may hold several commands, read left to right. An unknown word is skipped, and the
    /// frame length defaults to 0.02 s. For "move 1 0 wait 0.5", the mouse axes become (1, 0) and
    /// 0.5 is returned. A command missing its number throws when indexing past the words, and a
    /// non-numeric number throws from Parse.
    /// </summary>
    static float Read(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float deltaTime = 0.02f;
        for (int i = 0; i < words.Length; i++) {
            // Reads relative to the current i, so each case calls it before advancing i past the
            // numbers it consumed.
            float Number(int k) => float.Parse(words[i + k]);
            switch (words[i]) {
                case "move": Input.mouseAxes = new Vector2(Number(1), Number(2)); i += 2; break;
                case "point": Input.mousePosition = new Vector2(Number(1), Number(2)); i += 2; break;
                case "click": Input.buttonsDown.Add(int.Parse(words[++i])); break;
                case "scroll": Input.mouseScrollDelta = new Vector2(0, Number(1)); i++; break;
                // Key names that KeyCode lacks are ignored rather than thrown.
                case "key": if (Enum.TryParse(words[++i], out KeyCode key)) Input.keys.Add(key); break;
                case "anim": canvas.SendMessage(words[++i]); break;
                case "wait": deltaTime = Number(1); i++; break;
            }
        }
        return deltaTime;
    }

    /// <summary>
    /// A positive size adds a square trigger collider of that side, centred on the object; size 0
    /// leaves it without a collider.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float size = 0) {
        GameObject g = new(name);
        g.transform.position = new Vector3(x, y, 0);
        if (size > 0) {
            Collider2D c = g.AddComponent<Collider2D>();
            c.size = new Vector2(size, size);
            c.isTrigger = true;
        }
        return g;
    }

    static void Print(UnityEvent e, string text) => e.AddListener(() => Console.WriteLine(text));

    static Func<string> Build() {
        Engine.Clear();
        GameObject mainCamera = Make("Main Camera");
        // Camera.main finds the camera by this tag, so without it the scene has no main camera.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();

        GameObject audio = Make("Audio");
        audio.tag = "Audio";
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        // SFXSource is non-public, so it is set by reflection; if the field were absent, GetField
        // would give null and this line would throw.
        typeof(AudioManager).GetField("SFXSource", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(audioManager, audio.AddComponent<AudioSource>());
        audioManager.cameraclick = new AudioClip { name = "camera click" };

        GameObject areaA = Make("Area A", 0, 0, 20), areaB = Make("Area B", 100, 0, 20);
        GameObject preview = Make("Preview");
        GameObject viewfinder = Make("Viewfinder", 0, 0, 2);
        viewfinder.AddComponent<MouseFollow>().moveSpeed = 4;
        TakePhoto photo = viewfinder.AddComponent<TakePhoto>();
        // Only bit 6 is set, matching the Bird's layer 6; the Rock stays on layer 0 and is never
        // photographed.
        photo.layersToHit = 1 << 6;
        photo.sourceTexture = new RenderTexture(1114, 1000);
        // Seed 1 fills the texture with fixed noise, so a test can compare the copied preview
        // pixels with it.
        new System.Random(1).NextBytes(photo.sourceTexture.pixels);
        photo.spriteRenderer = preview.AddComponent<SpriteRenderer>();
        photo.rucickyAnimator = Make("Hands").AddComponent<Animator>();
        viewfinder.AddComponent<ColliderButton>();

        GameObject cm = Make("CM Camera");
        cm.transform.position = new Vector3(0, 0, -10);
        cm.AddComponent<CinemachineCamera>().Follow = viewfinder.transform;
        CinemachineConfiner2D confiner = cm.AddComponent<CinemachineConfiner2D>();
        // The status line prints this shape's object name to show which area confines the camera.
        confiner.BoundingShape2D = areaA.GetComponent<Collider2D>();
        TeleportCinemachine travel = cm.AddComponent<TeleportCinemachine>();
        travel.cameraGuide = viewfinder.transform;

        GameObject bird = Make("Bird", 3, 0, 1), perch = Make("Perch", -6, 4);
        bird.layer = 6;
        PointOfInterest birdPoint = bird.AddComponent<PointOfInterest>();
        Teleport birdTeleport = bird.AddComponent<Teleport>();
        // Listeners run in the order they were added, so the Bird is moved before the next
        // listener prints its position, giving the Perch's (-6, 4).
        birdPoint.photographedEvent.AddListener(() => birdTeleport.TeleportToObj(perch.transform));
        birdPoint.photographedEvent.AddListener(() => Console.WriteLine("photographed Bird, now at " + bird.transform.position));
        Print(Make("Rock", 3, 0, 1).AddComponent<PointOfInterest>().photographedEvent, "photographed Rock");

        Button toB = Make("To B", -3, 0, 1).AddComponent<Button>();
        Print(toB.onCollision, "pressed To B");
        toB.onCollision.AddListener(() => travel.TeleportToPosition(areaB.transform));
        Interactible hover = toB.gameObject.AddComponent<Interactible>();
        hover.activators = new List<GameObject> { viewfinder };
        Print(hover.hoverStart, "hover start");
        Print(hover.hoverEnd, "hover end");
        Button back = Make("Back", 97, 0, 1).AddComponent<Button>();
        Print(back.onCollision, "pressed Back");
        back.onCollision.AddListener(() => travel.TeleportToPosition(areaA.transform));
        GameObject quit = Make("Quit", 0, -3, 1);
        // The Quit object carries both components, and the button's event calls EndGame.QuitGame
        // directly.
        quit.AddComponent<Button>().onCollision.AddListener(quit.AddComponent<EndGame>().QuitGame);

        // The object sits at Area B's centre with a renderer, so it is only in the main camera's
        // view once the camera is there.
        GameObject music = Make("Music", 100, 0);
        music.AddComponent<SpriteRenderer>();
        AudioSource musicSource = music.AddComponent<AudioSource>();
        music.AddComponent<AudioScene>();

        GameObject dialogue = Make("Dialogue", 0, 4);
        DialogueManager talk = dialogue.AddComponent<DialogueManager>();
        talk.dialogueText = dialogue.AddComponent<TextMeshPro>();
        talk.dialogueLines = new List<string> { "Find the bird.", "Click to take its photo.", "Good luck!" };

        GameObject overlay = Make("Overlay");
        SpriteRenderer overlaySprite = overlay.AddComponent<SpriteRenderer>();
        overlaySprite.color = new Color(1, 1, 1, 0.5f);
        ChangingSettings settings = overlay.AddComponent<ChangingSettings>();
        AudioClip scroll = new() { name = "scroll" };
        // The scroll sound goes through the audio manager, so it shows up as a printed "sound:
        // scroll" line.
        settings.MouseScrollSound.AddListener(() => audioManager.PlaySFX(scroll));
        Print(settings.toMenu, "to menu");
        Print(settings.Tutorial, "settings tutorial");

        Print(Make("Tutorial").AddComponent<Tutorial>().Tutoriall, "tutorial");
        Make("Spawner").AddComponent<Spawner>();
        canvas = Make("Canvas");
        CanvasAnimEvents events = canvas.AddComponent<CanvasAnimEvents>();
        // Casts every public field of CanvasAnimEvents to UnityEvent. AddComponent has already
        // filled any null ones, so each gets a listener that prints the field's name.
        foreach (FieldInfo f in typeof(CanvasAnimEvents).GetFields()) Print((UnityEvent)f.GetValue(events), "animation event " + f.Name);
        GameObject pointer = Make("Menu Pointer");
        pointer.AddComponent<MouseFollowMenu>().moveSpeed = 4;

        // The closure keeps references to the scene objects, so each call reports their state
        // after the latest frame.
        return () => $"viewfinder {viewfinder.transform.position} camera {mainCamera.transform.position} pointer {pointer.transform.position}"
            + $" area {confiner.BoundingShape2D.gameObject.name} | \"{talk.dialogueText.text}\" | opacity {overlaySprite.color.a:F2}"
            + $" | preview {(preview.activeSelf ? "on" : "off")} | music {(musicSource.isPlaying ? "on" : "off")}";
    }
}
