/*
 * Holds items in a fixed-size circular buffer in which a full queue drops its oldest item to make
 * room. front is the slot before the first item and rear is the last item, both starting at -1, so
 * equal values mean empty.
 */
using UnityEngine;

public class StateQueue <T>: MonoBehaviour{

	T[] data;
	int front, rear;
	public int MAX_SIZE = 20;

	public StateQueue(int size){
		data = new T[size];
		MAX_SIZE = size;
		front = rear = -1;
	}

	public int Count(){
		if(rear > front){
			return rear - front;
		}else{
			// For a wrapped buffer with MAX_SIZE 20, front 5 and rear 2 give (2 - 5 + 20) % 20 =
			// 17.
			return ((rear - front) + MAX_SIZE)%MAX_SIZE;
		}
	}

	public void resetQueue(){
		front = rear = -1;
	}

	public bool isEmpty(){
		return front == rear;
	}

	//判断队列是否满
	public bool isFull(){
		if(front == -1){
			// Before the first dequeue, front is -1, so with size 20 the queue counts as full at
			// rear 18, holding 19 items.
			return rear == MAX_SIZE - 2;
		}else{
			return (rear +1)%MAX_SIZE == front;
		}
	}
	//数据入队
	public void InQueue(T item){
		if(isFull()){
			// Adding to a full queue first drops the oldest item.
			OutQueue();
		}
		if (rear == MAX_SIZE - 1){
			rear = 0;
		}else{
			rear++;
		}
		data[rear] = item;
	}
	//数据出队
	public T OutQueue(){
		// An empty queue returns the type's default value.
		if(isEmpty()){
			return default(T);
		}else{
			if(front == MAX_SIZE -1){
				front = 0;
			}else{
				front++;
			}
			return data[front];
		}
	}
}
