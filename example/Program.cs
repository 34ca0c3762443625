// The start: plays the host's part (the Unity engine cannot run here) with the game's own classes.
using System;
using System.IO;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "example-save");
if (Directory.Exists(Application.persistentDataPath))
{
    Directory.Delete(Application.persistentDataPath, true);
}

void StartGame()
{
    Engine.Reset();
    Scenes.Register();
    SceneManager.LoadScene(0);
    Engine.Step(2);
    Console.WriteLine("Scene: " + Application.loadedLevelName);
    foreach (ProgressChecker card in Scenes.Menu.progress)
    {
        Console.WriteLine("  " + card.name + ": " + card.progressText.text);
    }
}

void Report()
{
    Console.WriteLine("  score " + GameManager.GetScore() + ", multiplier x" + GameManager.GetScoreMultiplier());
}

StartGame();
Scenes.Menu.Play();
Engine.Step(90);
Console.WriteLine("Play: level select shown " + Scenes.Menu.baseAnimator.GetBool("ShowLevelSelect")
    + ", level 3 card shown " + Scenes.Menu.levelAnimators[2].GetBool("ShowLevel"));

Scenes.Menu.PickedLevel(1);
Engine.Step(60);
Console.WriteLine("Pick level 2 (locked): scene " + Application.loadedLevelName);
Scenes.Menu.PickedLevel(0);
Engine.Step(60);
Console.WriteLine("Pick level 1: scene " + Application.loadedLevelName + ", intro " + GameManager.IsPlayingIntro);

Engine.Step(40);
Input.Press(KeyCode.Space);
Engine.Step(2);
Console.WriteLine("Skip intro: scene " + Application.loadedLevelName + ", intro " + GameManager.IsPlayingIntro
    + ", shooter registered " + (GameManager.Shooter == Scenes.Shooter));

Scenes.PowerBar.SetPower(8);
Input.Press(KeyCode.Space);
Engine.Step(1);
Console.WriteLine("Fire at power 8: poop velocity " + GameManager.Poop.Velocity + ", main camera " + Camera.main.name);

Physics.Trigger(Scenes.Splat, Scenes.Person.GetComponentInChildren<Collider>().gameObject);
Console.WriteLine("Person walks into the splat: ragdoll " + Scenes.Person.isRagDoll);
Report();
Physics.Trigger(Scenes.CarDetector, Scenes.Busker.GetComponentInChildren<Collider>().gameObject);
Console.WriteLine("Car bonks the busker:");
Report();
Scenes.Statue.transform.position = Scenes.Statue.transform.position + Vector3.down;
Engine.Step(1);
Console.WriteLine("Statue drops; objectives done: " + string.Join(", ", Savefile.Load().achievementList));
Console.WriteLine("  saved in " + Path.Combine(Application.persistentDataPath, "Saves", "Savefile01.save"));
Engine.Step(110);
Console.WriteLine("After the combo time:");
Report();

Scenes.QuitButton.Quit();
Console.WriteLine("Quit: Score.instance gone " + (Score.instance == null));

Console.WriteLine("Start again:");
StartGame();

Inverter inverter = new Inverter();
foreach (TaskStatus child in new[] { TaskStatus.Running, TaskStatus.Success })
{
    inverter.OnChildExecuted(child);
    Console.WriteLine("Inverter, child " + child + ": " + inverter.Decorate(child) + ", runs child again " + inverter.CanExecute());
}
inverter.OnEnd();
