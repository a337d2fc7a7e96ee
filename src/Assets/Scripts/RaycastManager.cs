using UnityEngine;

public class RaycastManager : MonoBehaviour
{	
	//VARIABLES

    //Vales que nos guarda el click en la camara
    public int CurrentRowSelected;
    public int CurrentColumnSelected;

    //Referencia del objeto en la escena que vamos a rotar
    private Transform transformToRotate;

    //Actualizamos los cambios
    private void Update()
    {
        //si nosotros hacemos click izquierdo, por cada frame
        if (Input.GetMouseButtonDown(0))
        {
            //1. sus parametros los cambiamos a lo que pasa en el mundo dependiendo de la camara del mouse (es decir lo que me muestra en pantalla con los elementos de diseño)
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit2DInfo = Physics2D.Raycast(mousePosition, Vector2.zero);

            //Recordatorio el programa itera de derecha a izquierda, de abajo para arriba.
            for (int i = 0; i < MatchManager.mmInstance.myScripts.Length; i++) //en nuestro loop, iteramos cada uno de los objetos que tenemos en el margen de escena
            {
                //Reiniciamos el color de cada objeto (porque si no, nos iriamos solos pintando los elementos de blanco)
                MatchManager.mmInstance.myScripts[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }

            //si el objeto iterado no sobrepasa la cantidad de filas y columnas (por ende es igual a null)
            if (hit2DInfo.collider != null)
            {
                //guardamos el mouse detector en la fila y columna para determinar en que posición nos encontramos en la escena
                CurrentRowSelected = hit2DInfo.collider.GetComponent<CollisionDetector>().fila; //El de fila determina la posicion en x en la escena
                CurrentColumnSelected = hit2DInfo.collider.GetComponent<CollisionDetector>().columna; //el de fila determina la posicion en y en la escena (aunque al estar rotado se pierde)

                //marco el objeto que estoy seleccionando en blanco
                hit2DInfo.collider.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 50);
            }
        }
    }

    //Esta funcion se encarga de cooperar a que que en base a los botones, nosotros nos posicionemos en el objeto que queremos elegir, para luego ahi cambiar el objeto
    public void ChangeImage(Sprite selectedImage)
    {
        for (int i = 0; i < MatchManager.mmInstance.myScripts.Length; i++)
        {
            if (MatchManager.mmInstance.myScripts[i].columna == CurrentColumnSelected && MatchManager.mmInstance.myScripts[i].fila == CurrentRowSelected)
            {
                MatchManager.mmInstance.myScripts[i].gameObject.GetComponent<SpriteRenderer>().sprite = selectedImage;
                MatchManager.mmInstance.myScripts[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }
    }
}
