using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch
{
	ITestOutputHelper o;
	public Scratch(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore7()
	{
		using (Session s = new Session())
		{
			s.StartGame(7);
			GameObject sponge = Host.allObjects.First(g => g.activeInHierarchy && g.name == "Sponge");
			var dirts = Host.allObjects.Where(g => g.name == "Dirt(Clone)").ToList();
			var pts = new System.Collections.Generic.List<Vector2> { s.Screen(sponge) };
			foreach (var d in dirts) { Vector2 p = s.Screen(d); for (int k = 0; k < 12; k++) { pts.Add(p); pts.Add(p + new Vector2(15, 0)); } }
			o.WriteLine(s.Do("show\n" + Session.Touch(pts.ToArray()) + "\nshow"));
			o.WriteLine(string.Join(" ", dirts.Select(d => d.GetComponent<DirtScript7>().alpha)));
			o.WriteLine(string.Join("\n", Host.log.Where(l => l.StartsWith("error")).Distinct()));
		}
	}

	[Fact]
	public void Explore8()
	{
		using (Session s = new Session())
		{
			s.StartGame(8);
			int target = int.Parse(s.Find<BottleScript8>().targetValue.text);
			var pts = new System.Collections.Generic.List<Vector2> { new Vector2(360, 700) };
			for (int k = 0; k < target; k++) foreach (int dy in new[] { 60, 120, 170, 120, 50, 0 }) pts.Add(new Vector2(360, 700 + dy));
			o.WriteLine(target + s.Do(Session.Touch(pts.ToArray()) + "\nshow\nwait 2\nshow"));
			o.WriteLine(string.Join("\n", Host.log.Where(l => l.StartsWith("error")).Distinct()));
		}
	}

	[Fact]
	public void Explore4()
	{
		using (Session s = new Session())
		{
			s.StartGame(4);
			for (int i = 0; i < 300 && !GameManager.end; i++)
			{
				GameObject wrong = Host.allObjects.FirstOrDefault(g => g.activeInHierarchy && g.tag == "WrongFood" && g.transform.position.y < 3);
				if (wrong != null) { Vector2 p = s.Screen(wrong); o.WriteLine(s.Do(Session.Touch(p, p + new Vector2(150, 0)))); }
				else s.Do("wait 0.05");
			}
			o.WriteLine(s.Do("show"));
			o.WriteLine(string.Join("\n", Host.log.Where(l => l.StartsWith("error")).Distinct()));
		}
	}

	[Fact]
	public void Explore5()
	{
		using (Session s = new Session())
		{
			s.StartGame(5);
			GameObject blender = GameObject.Find("Blender"), fruit = GameObject.Find("Fruit");
			for (int i = 0; i < 300; i++)
			{
				float x = blender.transform.position.x;
				s.Do("wait 0.0166");
				if (blender.transform.position.x > x && System.Math.Abs(blender.transform.position.x + 1.55f) < 0.05f) break;
			}
			s.Do("touch 360 940 360 840");
			for (int i = 0; i < 60 && fruit.activeSelf; i++) { o.WriteLine(blender.transform.position.x + " " + fruit.transform.position.y + " " + GameManager.end); s.Do("wait 0.0166"); }
			o.WriteLine(s.Do("show"));
			o.WriteLine(string.Join("\n", Host.log.Where(l => l.StartsWith("error")).Distinct()));
		}
	}

	[Fact]
	public void Explore6()
	{
		using (Session s = new Session())
		{
			s.StartGame(6);
			o.WriteLine(s.Do("touch 200 600 400 600 200 600 400 600 200 600 400 600 200 600 400 600 200 600 400 600 200 600 400 600 200 600\nshow"));
			o.WriteLine(string.Join("\n", Host.log.Where(l => l.StartsWith("error")).Distinct()));
		}
	}
}
