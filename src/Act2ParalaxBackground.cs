using UnityEngine;

//Kelas ini akan mengatur Paralax pada background level ini
//Letakkan pada Background yang nantinya akan bergerak
public class Act2ParalaxBackground : MonoBehaviour
{
    [SerializeField]
    private Transform startPoint, endPoint;
    [SerializeField]
    private GameObject[] bgWave;
    [SerializeField]
    private GameObject[] bgStars;
    [SerializeField]
    private GameObject[] bgPlanet;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // bgStars is indexed with the same i, so it needs at least as many entries as bgWave.
        for (int i = 0; i < bgWave.Length; i++)
        {

            /*
             * .transform.Translate = memindahkan posisi transform (dalam kasus ini posisi seluruh Layer diatas) ke posisi yg dimau
             * (posisi target dalam bentuk Vector2 ini kita kurangkan supaya tujuan akhir di tempatkan ke pos Vector2.down)
             * di di rangkai dengan durasi waktu yang di mau (eaching frame milisecond per file)
             * dan speed nya
             */
            bgWave[i].transform.Translate(Vector2.down * Time.deltaTime * .5f);
            // Stars move at 0.2 against the waves' 0.5, so the layers scroll at different depths.
            bgStars[i].transform.Translate(Vector2.down * Time.deltaTime * .2f);

            /*
             * Jika posisi Layer yg ikut bergeser menjauh menuju ke posisi yg di tentukan oleh start dan endPoint
             * Setiap frame yg berjalan akan di update terus, selama bergeser dari start ke end, jika posisi smapai ke end. Ini akan menjadi teleport 
             * kembali seluruh Layer tersebut ke posisi awalnya (di atas:di posisi startPoint) dan seterusnya 
             */

            // Kalimat ini akan membuat seluruh layer di Hierarchy menjauh terus menerus dari start ke end
            if (bgWave[i].transform.position.y <= endPoint.transform.position.y)
            {
                //Diatas seluruh layer yg sudah sampai di bawah layar akan kembali "atur ulang posisinya" ke posisi awal (di atas layar ini)
                bgWave[i].transform.position = startPoint.transform.position;
            }
            // The whole position is copied from startPoint, so x snaps to it as well as y.
            if (bgStars[i].transform.position.y <= endPoint.transform.position.y)
            {
                bgStars[i].transform.position = startPoint.transform.position;
            }

            // Sehingga setiap goal to end pos sama dengan goal to start pos, seluruh layar akan di reinitialized ke pos yg diatas
        }

        // Murni hanya mengulang saja scroll to down nya
        bgPlanet[0].transform.Translate(Vector2.down * Time.deltaTime * .3f);
        // Planets never reset, and only the first two entries are moved.
        bgPlanet[1].transform.Translate(Vector2.down * Time.deltaTime * .1f);
    }
}
