using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void ShootingCountsHitsAndEmptiesTheGun ()
	{
		GameGUI.killedDucks = 0;
		WeaponBehavior.isoutofAmmo = false;
		var gun = new GameObject ("gun").AddComponent<WeaponBehavior> ();
		gun.ammo = 2;
		var duck = new GameObject ("duck");
		gun.Shoot (duck);
		Assert.False (duck.activeSelf);
		Assert.Equal (1, GameGUI.killedDucks);
		gun.Shoot (null);
		Assert.True (WeaponBehavior.isoutofAmmo);
		Assert.Equal (1, GameGUI.killedDucks);
	}
}
