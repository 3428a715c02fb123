/*
 * Spawns toy prefabs at set intervals while switched on through handleSignal or through active and
 * deactive. Start copies the ticked entries of toyList into spawnToys. Every timeGap seconds
 * Update asks checkForFire whether the outlet is clear and the cap has not been reached, then
 * creates a random chosen toy ahead of the spawner's z rotation and pushes it outward.
 * checkForFire also sets the child indicator light, so the light shows the result of the last
 * check.
 */
using UnityEngine;

[System.Serializable]
public class toySpawner : MonoBehaviour, ActiveObject {
    public float spawnDistance = 1.5f;
    public float toyScaleSize;
    public bool toySpawnerOn;
    public bool infiniteMode;
    public System.Object startTime;
    double gap;//gap between every sapawn
    public double timeGap = 0.2;
    public GameObject[] toyList;
    public bool[] spawnToyCheckList;
    GameObject[] spawnToys;
    int toyNumbers;
    float outAngle;
    public float outForce;
    public int maxToyAmount;
    public int currentToyAmount;
    GameObject newParticle;
    public bool toyGooRed;
    switchLightScript switchLightObj;
    SoundController sound;

    public void  Start (){
        //Count it how many items you wish to use
        toyNumbers = 0;
        // spawnToyCheckList is indexed in step with toyList, so toyList must be at least as long
        // as the checklist. At least one entry must be ticked, because Update picks an index into
        // spawnToys.
        for (int i = 0 ; i < spawnToyCheckList.Length ; i++){
            if (spawnToyCheckList[i])
                toyNumbers++;
        }
        //Copy chosen items
        spawnToys = new GameObject[toyNumbers];
        int counter = 0;
        // The second pass packs the ticked prefabs in order: a checklist of [true, false, true]
        // gives {toyList[0], toyList[2]}.
        for (int i = 0 ; i < spawnToyCheckList.Length ; i++){
            if (spawnToyCheckList[i]) {
                spawnToys[counter] = toyList[i] ;
                counter++;
             }
        }
        gap = timeGap;
        switchLightObj = (switchLightScript)gameObject.GetComponentInChildren(typeof(switchLightScript));
        switchLightObj.setLight(toySpawnerOn);
        sound = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));
    }
    
    public void  handleSignal ( bool signalType   ){
        toySpawnerOn = signalType;
        // The && skips checkForFire when switching off. When switching on, checkForFire sets the
        // light itself, and this call then writes the same result again.
        switchLightObj.setLight(toySpawnerOn && checkForFire());
    }
    
    /// <summary>
    /// These return the new on state, which is always true for active and false for deactive.
    /// </summary>
    public bool  active (){ handleSignal(true); return toySpawnerOn; }
    public bool  deactive (){ handleSignal(false); return toySpawnerOn; }
    
    public void  Update (){
        // gap keeps falling while the spawner is off, so a spawner that has been off long enough
        // fires on the first Update after it is switched on.
        gap -= Time.deltaTime;
        if (toySpawnerOn && gap <= 0){
            // outAngle is the z rotation in radians and is refreshed only here, so a checkForFire
            // call from handleSignal uses the angle from the last spawn attempt, which is 0 before
            // any attempt.
            outAngle = (transform.rotation.eulerAngles.z*Mathf.PI) / 180;
            gap = timeGap;

            if (checkForFire()) {

                if (!infiniteMode) {
                    // In infinite mode the count does not rise, so spawning adds nothing toward
                    // the maxToyAmount check.
                    currentToyAmount++;
                }

                // The offset is spawnDistance scaled by the spawner's scale and toyScaleSize along
                // outAngle: distance 1.5, scale 1, size 2 at 90° gives an offset of (0, 3).
                float x = transform.position.x + Mathf.Cos(outAngle)*(spawnDistance* transform.localScale.x * toyScaleSize);
                float y = transform.position.y + Mathf.Sin(outAngle)*(spawnDistance* transform.localScale.y * toyScaleSize);

                // The integer overload of Random.Range excludes its upper bound, so this always
                // gives a valid index into a non-empty array.
                int randomSpawnIndex= Random.Range(0,spawnToys.Length);

    			GameObject newParticle = Instantiate(spawnToys[randomSpawnIndex], new Vector3(x, y, 0), Quaternion.identity) as GameObject;

                sound.mm_toySpawnSound (new Vector2(transform.position.x , transform.position.y));

                // For red toys the prefab's starting red and white amounts are swapped, then the
                // sprite is refreshed to match the new amounts.
                if (toyGooRed) {
                    GooExplosion newParticleGooExplosionRef =  null;
                    newParticleGooExplosionRef = (GooExplosion)newParticle.GetComponent(typeof(GooExplosion));
                    int tempWhiteHold = newParticleGooExplosionRef.startingRed;
                    newParticleGooExplosionRef.startingRed = newParticleGooExplosionRef.startingWhite;
                    newParticleGooExplosionRef.startingWhite = tempWhiteHold;
                    MeltableSprite sprite =  null;
                    sprite = (MeltableSprite)newParticle.GetComponent(typeof(MeltableSprite));
                    sprite.changeSpriteBaseOnGooAmount();
                }
                newParticle.transform.localScale *= toyScaleSize;
    			// The push goes along the same outAngle direction with magnitude outForce, after
    			// the toy has been scaled.
    			newParticle.GetComponent<Rigidbody2D>().AddForce (new Vector2(Mathf.Cos(outAngle) * outForce, Mathf.Sin(outAngle) * outForce));
            }
        }
    }
    
    public bool checkForFire (){
        Vector2 boxsize = new Vector2(0.2f, 0.2f);
        Vector2 position = new Vector2(transform.position.x,transform.position.y);
        Vector2 direction = new Vector2(Mathf.Cos(outAngle ),Mathf.Sin(outAngle )) ;

        RaycastHit2D[] hitobjects;
        // Casts a 0.2 by 0.2 box from the spawner centre along the outlet for spawnDistance times
        // the x scale. Unlike the spawn point, this length does not include toyScaleSize.
        hitobjects = Physics2D.BoxCastAll(position, boxsize, 0f, direction, spawnDistance * gameObject.transform.localScale.x);

        for (int i = 0 ; i < hitobjects.Length ; i++){
        // A hit tagged bullet, meltable, stationary or Player blocks firing unless its name
        // matches this spawner's name; the check compares names, not object references.
        if ((hitobjects[i].transform.gameObject.tag == "bullet" || hitobjects[i].transform.gameObject.tag == "meltable" || hitobjects[i].transform.gameObject.tag == "stationary" || hitobjects[i].transform.gameObject.tag == "Player") && hitobjects[i].transform.gameObject.name != this.gameObject.name){
                
                    switchLightObj.setLight(false);
                    return false;
                }

        }
        // Even with a clear outlet, firing stops once currentToyAmount reaches maxToyAmount.
        if (currentToyAmount < maxToyAmount)
        {
        switchLightObj.setLight(true);
        return true;
        }
        else
        {
            switchLightObj.setLight(false);
            return false;
        }
    }
}
