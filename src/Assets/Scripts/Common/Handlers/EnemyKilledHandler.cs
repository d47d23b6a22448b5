/*
 * Forwards an enemy-killed notification, with the enemy id, to the registered action, if there is
 * one.
 */
using System;
using UnityEngine;

[ AddComponentMenu ("Game/Handlers/Enemy Killed Handler") ]
public class EnemyKilledHandler : BaseHandler<Action<string>> {    
    public void OnEnemyKilled (string enemyId) {
        if (action != null) {
            action(enemyId);
        }
    }
}
