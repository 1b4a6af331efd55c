/*
 * Contract for magic and physical attacks, whose starters take optional end callbacks, plus
 * numbered stage hooks and end hooks.
 */
using System;

public interface IAttack
{
	void MagicAttack(Action eventEndMagicAttack = null);
	
	void PhysicAttack(Action eventEndPhysicAttack = null);
	
	void OnAttackPhysic1();
	
	void OnAttackPhysic2();
	
	void OnAttackMagic1();
	
	void OnAttackMagic2();
	
	void OnMagicAttackEnd();
	
	void OnPhysicAttackEnd();
}
